/*
 * Plays effects through the SoundManager on the "game_control" object: a set clip when the
 * "main_menu" or "story" scene starts, and clips chosen by buttons.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Navigation : MonoBehaviour {
	public int storyScene;

	// Use this for initialization
	void Start () {

		if(SceneManager.GetActiveScene ().name == "main_menu"){
		GameObject.Find ("game_control").GetComponent <SoundManager> ().PlaySFXSounds (0);
		}
		if (SceneManager.GetActiveScene ().name == "story") {
		GameObject.Find ("game_control").GetComponent <SoundManager> ().PlaySFXSounds (5);

		}
	}

	public void ButtonSoundPlay(int a){
		GameObject.Find ("game_control").GetComponent <SoundManager> ().PlaySFXSounds (a);
	}

	public void ButtonStory(){
		// The index starts at 5 and moves up by one per call, so the third call plays 7.
		GameObject.Find ("game_control").GetComponent <SoundManager> ().PlaySFXSounds (5+storyScene);
		storyScene+=1;
	}
		

}
