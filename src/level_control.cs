/*
 * Drives the level screen. It reads the persistent game_control, rebuilds markers under each
 * obj_pulau in inisiasi and toggles the two tropi objects each frame. It also records the chosen
 * level before a scene loads by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class level_control : MonoBehaviour {

	game_control gc;
	public GameObject[] obj_pulau;
	public GameObject[] obj_bintang;
	public GameObject obj_tropi;
	public GameObject obj_btn_tropi;



	// Use this for initialization
	void Start () {
		gc = GameObject.Find ("game_control").GetComponent<game_control> ();

		inisiasi ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.R)) {
			inisiasi ();
		}

		if (gc.bintang [4] > 0) {
			obj_btn_tropi.SetActive (true);
		} else {
			obj_btn_tropi.SetActive (false);
		}

		if (gc.isTropi) {
			obj_tropi.SetActive (true);
		} else {
			obj_tropi.SetActive (false);
		}
			
	}

	public void Pilih_Level(int lv){
		gc.Level_dipilih = lv;
 
	}

	public void Go_Scene(string nama){
		SceneManager.LoadScene (nama);
	}


	public void inisiasi(){
		// Pressing R calls this again, so previously spawned "bintang"-tagged objects are removed
		// first to keep them from piling up.
		foreach(GameObject a in GameObject.FindGameObjectsWithTag("bintang")) {
			Destroy (a);
		}
		for (int i = 0; i < 5; i++) {
			obj_pulau [i].GetComponent <Button> ().interactable = false;
			if (gc.bintang [i] > 0) {
				
				// The stored value picks the prefab, so a value of 2 spawns obj_bintang[1] centred
				// on obj_pulau[i].
				GameObject obj = Instantiate (obj_bintang [gc.bintang [i] - 1], obj_pulau [i].transform);
				obj.transform.localPosition = new Vector2 (0, 0);
			}
		}
		// All buttons were disabled above; this re-enables the first Level_terbuka of them, so 2
		// enables indices 0 and 1.
		for (int j = 0; j < gc.Level_terbuka; j++) {
			obj_pulau [j].GetComponent <Button> ().interactable = true;
		}
	}


	public void doTropi(){
		gc.isTropi = true;
	}
	public void deTropi(){
		gc.isTropi = false;
	}
}
