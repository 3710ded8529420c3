/*
 * Declares GameObject fields for a base body and chicken head, body and leg; Start and Update are
 * empty.
 */
using UnityEngine;

public class CharacterCreator : UnityEngine.MonoBehaviour {

	GameObject baseBody;

	GameObject chickenHead;
	GameObject chickenBody;
	GameObject chickenLeg;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
