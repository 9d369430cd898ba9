using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class skt_control : MonoBehaviour {

	public int level;
	public GameObject[] obj_skt_lv;

	public bool sedang_menyikat;

	public skt_bagian_gigi[] skt_bg;
	public GameObject[] obj_skt_bg;

	public float wkt;
	public float wkt_max;
	public float wkt_max_display;
	public float wkt_diberikan;
	public float wkt_sisa;
	public float wkt_sisa_utk_hitung;

	public bool berakhir;

	public score_board scr;
	public GameObject obj_lose;
	public int bintang;


	public game_control gc;


	public int urutan;


	public Sprite[] variasi_kuman;

	public RectTransform trans_bar;
	public Image image_bar;
	public Image image_icon_gigi;
	public Text teks_kesehatan;
	public Text teks_waktu;



	// Use this for initialization
	void Start () {
		gc = GameObject.Find ("game_control").GetComponent<game_control> ();
		level = gc.Level_dipilih;

		if (gc.Level_dipilih != 5) {
			// Levels 2 to 4 open the stage at obj_skt_lv[level-2]; level 5 leaves all of them as
			// placed.
			obj_skt_lv [level - 2].SetActive (true);
		}
		inisiasi ();
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Time.timeScale = 1;
			SceneManager.LoadScene("main_menu");
		}

		// Total brushing time is rebuilt from every area each frame.
		wkt = 0;


		//menghitung waktu total yang diberikan menyikat,
		//jika didalam foto diberikan Input, maka wkt bernilai tambah
		for(int jum = 0; jum < skt_bg.Length; jum++){
			wkt += skt_bg [jum].waktu;
		}

		//selama game belum berakhir, jika waktu sisa masih lebih dari 0
		//jika waktu sisa dari 0, maka lanjutkan pengurangan waktu selama game belum berakhir
		if (!berakhir) {
			// Running out of time ends the game with 0 stars and shows the lose screen.
			if (wkt_sisa > Time.deltaTime) {

				wkt_sisa -= Time.deltaTime;


			} else {
				wkt_sisa = 0;
				berakhir = true;
				bintang = 0;
				obj_lose.SetActive (true);
			}

		} else {
			
			hitung_bintang ();
		}
			

		//update tampilan function
		update_bar ();



		// Levels 3 and 5 take their stars from game_control's averages instead.
		if (level != 3 && level != 5) {
			scr.bintang = bintang;
		}

	}



	void update_bar(){
		trans_bar.localScale = new Vector2 (wkt / wkt_max, 1);
		image_bar.color = new Color (0, wkt / wkt_max, 0, 1);
		image_icon_gigi.color = new Color (1, 0.5f + wkt / (wkt_max*2), wkt / wkt_max, 1);
			
		// Scales brushing time to the display maximum, e.g. 6 of 12 seconds with a 30 display
		// shows 15"/ 30".
		teks_kesehatan.text = ((int)(wkt*wkt_max_display /wkt_max)).ToString() + "\"/ " + (int)wkt_max_display +"\"";
		teks_waktu.text = ((int)wkt_sisa).ToString() + "\"";



	}


	//inisiasi isi dari list obj_skt_bg
	//inisasi nilai wkt jadi 0, jumlahkan nilai di setiap list untuk mendapat nilai wkt_max
	//inisiasi variabel bintang dan berakhir
	public void inisiasi(){
		// Only areas tagged bagian that exist now count, so wkt_max is their total max_waktu.
		obj_skt_bg = new GameObject[0];
		obj_skt_bg = GameObject.FindGameObjectsWithTag ("bagian");
		skt_bg = new skt_bagian_gigi[obj_skt_bg.Length];
		wkt = 0;

		wkt_max = 0;

		for (int loop = 0; loop < skt_bg.Length; loop++) {
			skt_bg [loop] = obj_skt_bg [loop].GetComponent <skt_bagian_gigi> ();

			wkt_max += skt_bg [loop].max_waktu;
		}

		wkt_sisa = wkt_diberikan;
		bintang = 0;
		berakhir = false;
	}


	public void hitung_bintang(){
		
		if (wkt_sisa > 0 || wkt_sisa_utk_hitung > 0) {

			// With leftover time, stars are 1 plus leftover as thirds of the slack, e.g. 20s
			// given, 10s needed and 5s left gives 1+1=2. Equal given and needed times divide by
			// zero.
			bintang = 1 + (int)(wkt_sisa_utk_hitung * 3 / (wkt_diberikan - wkt_max));
		}


		// urutan picks this round's slot in the level 3 or 5 star array.
		if (gc.Level_dipilih == 3) {
			gc.bintang_lv3_temp [urutan] = bintang;
		}

		if (gc.Level_dipilih == 5) {
			gc.bintang_lv5_temp [urutan] = bintang;
		}

	}



}
