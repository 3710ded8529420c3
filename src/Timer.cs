/*
 * Counts game time up or down and redraws it as minutes and seconds every frame. Awake registers
 * the timer on GameManager, so GameManager must be reachable then. A decrementing timer needs
 * StartTimer(timeout). When it reaches zero it clamps to 0, flags the timeout, turns the text red,
 * and stops counting until StartTimer is called again.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	public SpriteText timerText;
	public bool isIncrementing;
	
	private bool m_isActive = false;
	private bool m_isTimeout = false;
	private float currentTime = 0f;
	
	private void Awake() {
		GameManager.instance.timer = this;
		
		StopTimer();
		currentTime = 0;
		PrintTime();
	}
	
	public float CurrentTime {
		get { return currentTime; }
		set { currentTime = value; }
	}
	
	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
		if (m_isActive && !m_isTimeout) {
			CheckTime();
		}
		PrintTime();
	}
	
	private void CheckTime() {
		if (isIncrementing) {
			currentTime += Time.deltaTime;
		}
		else {
			currentTime -= Time.deltaTime;
			// The small threshold also catches values left just above zero; for example, 0.0005
			// counts as expired.
			if (currentTime <= 0.001f) {
				currentTime = 0f;
				m_isTimeout = true;
				timerText.Color = Color.red;
			}
		}
	}
	
	public void Reset() {
		currentTime = 0f;
	}
	
	private void PrintTime() {
		// Example: 125.5 seconds gives mins 2 and secs 5.5, which is shown as "02:05.50".
		int mins = (int)currentTime / 60;
		float secs = currentTime - (mins * 60);
		string result = mins.ToString("D2") + ":" + secs.ToString("00.00");
		timerText.Text = result;
	}	
	
	public void StartTimer() {
		m_isActive = true;
		m_isTimeout = false;
		if (!isIncrementing) {
			Debug.LogWarning("Timer is set to decrementing / not incrementing! Need a timeout value!");
		}
	}
	public void StartTimer(float timeout) {
		m_isActive = true;
		m_isTimeout = false;
		if (isIncrementing) {
			Debug.LogWarning("Timer is set to incrementing! Timeout value is ignored!");
		}
		else {
			currentTime = timeout;
		}
	}
	public void StopTimer() {
		m_isActive = false;
		m_isTimeout = false;
	}
	public bool IsActive() {
		return m_isActive;
	}
	public bool IsTimeout() {
		return m_isTimeout;
	}
}
