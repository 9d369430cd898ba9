/*
 * Keeps level progress on an object that survives scene loads. Start sizes the arrays and loads
 * saved values from PlayerPrefs, and Update recomputes the averaged values each frame. save_game
 * writes progress back, and the Delete key wipes all saved data.
 */
using UnityEngine;

public class game_control : MonoBehaviour {

	public int Level_dipilih;
	public int Level_terbuka;
	public int[] bintang;
	public int[] bintang_lv5_temp;
	public int[] bintang_lv3_temp;
	public int bintang_lv5;
	public int bintang_lv3;

	public int piala;
	public bool isTropi;


	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
	}

	void Start () {
		bintang = new int[5];
		bintang_lv5_temp = new int[5];
		bintang_lv3_temp = new int[2];
		load_game();
		
	}
	
	// Update is called once per frame
	void Update () {

		if (Level_dipilih == 3) {
			
			// Integer division truncates, so temp values 3 and 2 give 2.
			bintang_lv3 = (bintang_lv3_temp [0] + bintang_lv3_temp [1]) / 2;
		}
		if (Level_dipilih == 5) {
			
			// Entries 2 and 3 are averaged first and count as one of four parts, so 3, 2,
			// (3+1)/2=2 and 3 give 10/4 = 2.
			bintang_lv5 = (bintang_lv5_temp [0] + bintang_lv5_temp [1] + (bintang_lv5_temp [2] + bintang_lv5_temp [3]) / 2 + bintang_lv5_temp [4]) / 4;
		}


		piala = (bintang [0] + bintang [1] + bintang [2] + bintang [3] + bintang [4]) / 5;




		if (Input.GetKeyUp (KeyCode.Delete)) {
			delete_game ();
		}
	}



	public void save_game(){
		for (int i = 0; i < 5; i++) {
			PlayerPrefs.SetInt("saved_star"+i, bintang[i]);
		}
		PlayerPrefs.SetInt("saved_level", Level_terbuka);
		
	}

	void load_game(){
		
		for (int i = 0; i < 5; i++) {
			bintang[i] = PlayerPrefs.GetInt("saved_star"+i, 0);
		}
		// With nothing saved, one level starts open.
		Level_terbuka = PlayerPrefs.GetInt("saved_level", 1);
	}

	public void delete_game(){
		PlayerPrefs.DeleteAll();
		print ("saved_game was deleted");
	}
}
