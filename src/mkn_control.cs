/*
 * Runs a timed round of falling objects. Start takes speed and spawn interval from 1-based
 * per-level arrays and sums the remaining counts. Update spawns random kinds until none remain or
 * health reaches zero, counts down end_time, then grades the result once by health. atur_ui
 * redraws the health display every frame, while mkn_char changes health and mkn_makanan reads the
 * speed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mkn_control : MonoBehaviour {

	public float[] durasi;

	public float[] kecepatan_jatuh;
	public float[] intensitas;
	public int level_dipilih;



	public float kecepatan_jatuh_now;
	public float penambahan_kecepatan_now;
	public float intensitas_now;
	public float penambahan_intensitas_now;
	float time_intensitas_count;

	public Transform spawner;


	public GameObject[] obj_makanan;
	public int [] jumlah_makanan;
	int makanan_yang_muncul;
	int sisa_makanan;
	public int jumlah_jenis_makanan;
	public int temp_jumlah_makanan;
	public GameObject temp_obj_makanan;

	public float end_time;
	bool end_was_reveal;

	public bool win;
	public bool lose;

	public float kesehatan_awal;
	public float kesehatan_now;
	public float skor;
	public float pengurangan_kesehatan;
	public float penambahan_kesehatan;
	public float penambahan_skor;
	public float kenaikan_penambahan_skor;

	public GameObject H_bar;
	public Image H_bar_image;
	public Image icon_image;
	public Text health_text;

	public GameObject eff;
	public Animator anim_ef;

	public GameObject obj_win;
	public int jumlah_bintang;
	public score_board scoring;

	public bool is_next;
	public GameObject obj_next;
	public GameObject obj_hide_next;


	public game_control gc;



	// Use this for initialization
	void Start () {
		gc = GameObject.Find ("game_control").GetComponent<game_control> ();
		H_bar_image = H_bar.GetComponent <Image> ();
		kecepatan_jatuh_now = kecepatan_jatuh [level_dipilih - 1];
		intensitas_now = intensitas [level_dipilih - 1];
		jumlah_jenis_makanan = obj_makanan.Length;
		kesehatan_now = kesehatan_awal;
		for (int i = 0; i <= jumlah_makanan.Length - 1; i++) {
			sisa_makanan += jumlah_makanan [i];

		}
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.P)) {
			Time.timeScale = 0;

		}
		if (Input.GetKeyDown (KeyCode.O)) {
			Time.timeScale = 1;

		}
		// Time.timeScale carries over scene loads, so Escape resets it to 1 before leaving.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Time.timeScale = 1;
			SceneManager.LoadScene("main_menu");
		}


		if (jumlah_jenis_makanan > 0 && kesehatan_now > 0) {
			
			if (time_intensitas_count < intensitas_now) {
				time_intensitas_count += Time.deltaTime;

			} else {
				sisa_makanan = 0;
				for (int i = 0; i <= jumlah_jenis_makanan - 1; i++) {
					
					sisa_makanan += jumlah_makanan [i];

					// Swaps the first exhausted kind to the end of the active range and shrinks
					// the range, so later picks skip it. Only one kind is removed per cycle, so
					// counts [2,0,1] become [2,1,0] with 2 kinds.
					if (jumlah_makanan [i] <= 0) {
						temp_jumlah_makanan = jumlah_makanan [i];
						temp_obj_makanan = obj_makanan [i];
						obj_makanan [i] = obj_makanan [jumlah_jenis_makanan - 1];
						jumlah_makanan [i] = jumlah_makanan [jumlah_jenis_makanan - 1];



						obj_makanan [jumlah_jenis_makanan - 1] = temp_obj_makanan;
						jumlah_makanan [jumlah_jenis_makanan - 1] = temp_jumlah_makanan;

						jumlah_jenis_makanan--;
						break;
					}

				}
				// The int range leaves out jumlah_jenis_makanan, e.g. 3 kinds gives indices 0 to 2.
				makanan_yang_muncul = Random.Range (0, jumlah_jenis_makanan);
				// A pick can still hit a zero count. Then nothing spawns and the timer stays full,
				// so the next frame tries again.
				if (jumlah_makanan [makanan_yang_muncul] > 0) {
					

					Instantiate (obj_makanan [makanan_yang_muncul], spawner.position, spawner.rotation);
					time_intensitas_count = 0;
					jumlah_makanan [makanan_yang_muncul]--;

					// The interval shrinks when the divisor is above 1, so 2 s / 1.25 gives 1.6 s.
					// Speed and score gain also rise with each spawn.
					intensitas_now = intensitas_now / penambahan_intensitas_now;
					kecepatan_jatuh_now += penambahan_kecepatan_now;

					penambahan_skor += kenaikan_penambahan_skor;
				}
			}
		} else if (end_time > 0 && kesehatan_now > 0) {


			// The countdown runs only while health remains; at zero health the round goes straight
			// to results.
			end_time -= Time.deltaTime;

		} else if (!end_was_reveal) {

			// With is_next set and health above 50, the next object is shown instead of obj_win,
			// and time keeps running.
			if (!is_next || kesehatan_now <= 50) {
				obj_win.SetActive (true);
			} else {
				obj_next.SetActive (true);
			}


			// Health above 90 gives 3, above 75 gives 2 and above 50 gives 1, so 80 gives 2. Any
			// grade plays clip 9 and zero plays clip 8.
			if (kesehatan_now > 90) {
				jumlah_bintang = 3;
				GameObject.Find ("game_control").GetComponent <SoundManager> ().PlaySFXSounds (9);
			} else if (kesehatan_now > 75) {
				jumlah_bintang = 2;
				GameObject.Find ("game_control").GetComponent <SoundManager> ().PlaySFXSounds (9);
			} else if (kesehatan_now > 50) {
				jumlah_bintang = 1;
				GameObject.Find ("game_control").GetComponent <SoundManager> ().PlaySFXSounds (9);
			} else{
				jumlah_bintang = 0;
				GameObject.Find ("game_control").GetComponent <SoundManager> ().PlaySFXSounds (8);

			}



			if (!is_next || kesehatan_now <= 50) {
				// GameObject.Find returns only active objects, so this lookup runs only when
				// obj_win was just shown.
				scoring = GameObject.Find ("scoring").GetComponent <score_board> ();
			}

			if (!is_next || kesehatan_now <= 50) {
				scoring.bintang = jumlah_bintang;
			}


			if (gc.Level_dipilih == 5) {
				gc.bintang_lv5_temp [0] = jumlah_bintang;
			}

			if (!is_next ) {
				Time.timeScale = 0f;
			}
			if (kesehatan_now <= 0) {
				kesehatan_now = 0;
			}
			end_was_reveal = true;

			if (is_next) {
				obj_hide_next.SetActive (false);
			}
		}

		if (kesehatan_now <= 0) {
			kesehatan_now = 0;
		}



		atur_ui ();
	}


	void atur_ui(){
		// Health 0 to 100 sets bar width 0 to 1, so 75 gives width 0.75 with red 0.5 and green
		// 1.5.
		H_bar.transform.localScale = new Vector2(kesehatan_now / 100	,1);
		H_bar_image.color = new Color ((1 - kesehatan_now/ 100)*2,(kesehatan_now  / 100)*2, 0, 1);

		icon_image.color = new Color (1,0.75f + kesehatan_now/25,0.5f+kesehatan_now/200, 1);

		health_text.text = "" + kesehatan_now + "%";


		// The effect shows only at exactly 100 health, and "end" starts once end_time is below 1,
		// unless it is already playing.
		if (kesehatan_now == 100) {
			eff.SetActive (true);
			if (end_time < 1) {
				if (!anim_ef.GetCurrentAnimatorStateInfo (0).IsName ("end")) {
					anim_ef.Play ("end");
				}
			}
		} else {
			eff.SetActive (false);
		}


	}


	public void set_time_scale(int t){
		Time.timeScale = t;
	}
		
}
