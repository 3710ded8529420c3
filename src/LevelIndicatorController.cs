using UnityEngine;

public class LevelIndicatorController : MonoBehaviour
{
	public SpriteText levelText;

	// Use this for initialization
	void Start()
	{
		// currentLevel is zero-based. D2 pads it to two digits, so level 0 shows as "Level 01".
		levelText.Text = "Level " + (ApplicationManager.instance.GetLevelData().currentLevel + 1).ToString("D2");
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
