/*
 * Each time this object becomes enabled, it plays clip numberPlay through the linked Navigation.
 */
using UnityEngine;

public class PlaySoundOnActive : MonoBehaviour {
	public Navigation nv;
	public int numberPlay;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable () {
		nv.ButtonSoundPlay (numberPlay);
	}

	void Update () {

	}

}
