/*
 * Picks this object's skinned-mesh material from saved prefs when it starts. The "Owned" int
 * chooses the skin index (0–2), and the matching "Turtle_N" string must read "Purchased" before
 * skinMaterial[index] is applied.
 */
using UnityEngine;

public class SkinChanger : MonoBehaviour {

	public Material[] skinMaterial;
	// Use this for initialization
	void Start () {
		SetSelectedSkin ();
	}

	void SetSelectedSkin(){
		// At most one branch can match, because each checks a different "Owned" value. If the
		// chosen skin isn't marked purchased, the renderer keeps its current material.
		if (PlayerPrefs.GetString ("Turtle_1") == "Purchased" && PlayerPrefs.GetInt ("Owned", 0) == 0) {
			gameObject.GetComponent<SkinnedMeshRenderer> ().material = skinMaterial[0];
		}
		if (PlayerPrefs.GetString ("Turtle_2") == "Purchased" && PlayerPrefs.GetInt ("Owned", 0) == 1) {
			gameObject.GetComponent<SkinnedMeshRenderer> ().material = skinMaterial[1];
		} 
		if (PlayerPrefs.GetString ("Turtle_3") == "Purchased" && PlayerPrefs.GetInt ("Owned", 0) == 2) {
			gameObject.GetComponent<SkinnedMeshRenderer> ().material = skinMaterial[2];
		} 
	}
	
	// Update is called once per frame
	void Update () {
	}
}
