using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the result animation and applies progress. For levels 3 and 5 it takes the averaged values
/// from game_control; otherwise other code sets bintang. OnEnable pauses time, and increase_level
/// unlocks the next level and saves the best result.
/// </summary>
public class score_board : MonoBehaviour {

	public Animator anim_bintang;
	public int bintang;
	public float skor;
	public float anim_bintang_frame;
	public game_control gc;

	// Use this for initialization
	void Start () {
		gc = GameObject.Find ("game_control").GetComponent<game_control> ();
	}

	void OnEnable(){
		gc = GameObject.Find ("game_control").GetComponent<game_control> ();
		Time.timeScale = 0f;

		if (gc.Level_dipilih == 3) {

			bintang = gc.bintang_lv3;
		}
		if(gc.Level_dipilih == 5){
			
			bintang = gc.bintang_lv5;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (gc.Level_dipilih == 3) {

			bintang = gc.bintang_lv3;
		}
		if(gc.Level_dipilih == 5){
			
			bintang = gc.bintang_lv5;
		}
		if (anim_bintang_frame < 1) {
			if (bintang > 0) {
				// fixedDeltaTime does not drop to zero when timeScale does, so this advances while
				// paused. Higher values run slower: with a step of 0.02 and bintang 2, it takes
				// 100 frames.
				anim_bintang_frame += Time.fixedDeltaTime / (bintang);
			} else {
				anim_bintang_frame += Time.fixedDeltaTime * 1.167f ;
			}
		} else {
			anim_bintang_frame = 1;
		}
		anim_bintang.Play ("bintang"+bintang.ToString(), 0, anim_bintang_frame);
		
	}

	public void next(){
		SceneManager.LoadScene ("pilih_level");
	}

	public void load_lv(string n){
		SceneManager.LoadScene (n);
	}


	public void increase_level(){
		if (bintang > 0) {
			// The next level unlocks only when replaying the highest open level below 5. The best
			// value is kept per level at a 1-based index.
			if (gc.Level_dipilih == gc.Level_terbuka && gc.Level_terbuka<5) {
				gc.Level_terbuka++;
			}
			if (gc.bintang [gc.Level_dipilih - 1] < bintang) {
				gc.bintang [gc.Level_dipilih - 1] = bintang;
			}
			gc.save_game ();
		}
	}

	public void set_time_scale(int t){
		Time.timeScale = t;
	}

}
