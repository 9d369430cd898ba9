/*
 * Shows a menu icon that advances by one on each visit, using an index saved in PlayerPrefs. The
 * first play goes to "story", later ones go to "pilih_level", and that choice is saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class main_menu : MonoBehaviour {

	public Image target_icon;
	public Sprite[] icon;
	public int no_icon;

	public int pernah_story;


	// Use this for initialization
	void Start () {
		no_icon = PlayerPrefs.GetInt("saved_icon", 0);
		target_icon.sprite = icon[no_icon];
		// Stores the next index for the following visit, so with 3 sprites the index 2 wraps to 0.
		no_icon = (no_icon + 1) % icon.Length;
		PlayerPrefs.SetInt("saved_icon", no_icon);
		pernah_story = PlayerPrefs.GetInt("saved_pernah_story", 0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public bool _isBelajar;



	public void exit(){
		Application.Quit ();
	}

	public void Go_Scene(string nama){
		SceneManager.LoadScene (nama);
	}

	public void play_masagi(){
		if (pernah_story == 0) {
			SceneManager.LoadScene ("story");
			pernah_story = 1;
			PlayerPrefs.SetInt ("saved_pernah_story", pernah_story);
		} else {
			SceneManager.LoadScene ("pilih_level");
		}
	}

	public void keBelajar(bool b){
		_isBelajar = b;
	}



}
