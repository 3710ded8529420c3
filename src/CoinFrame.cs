/*
 * Each frame, shows collected over total coins from the shared GameStatistics instance.
 */
using UnityEngine;

public class CoinFrame : MonoBehaviour {

	public SpriteText coinText;

	void Start () {
	
	}
	
	void Update () {
		coinText.Text = GameStatistics.instance.coinHas.ToString() + "/" + GameStatistics.instance.coinTotal.ToString();
	}
}
