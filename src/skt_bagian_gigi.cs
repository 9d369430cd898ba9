using UnityEngine;

public class skt_bagian_gigi : MonoBehaviour {
	//tekan diinisiasi setelah mouse masuk bidang foto
	public bool tekan;
	public float waktu;
	public float max_waktu;
	public int sub_bagian;

	public GameObject obj_sikat;
	public Animator anim_sikat;
	public skt_control ctl;
	public game_control gc;

	//kuman diinisiasi array karena ada 2 kuman yang ikut di cleanse, yaitu kuman satu lv anak + kuman yang satu lv di atasnya
	public SpriteRenderer[] sprt_kuman;
	public Transform[] trns_kuman;

	public float ukuran_kuman;
	public int random_variasi;

	private Vector3 screenPoint;
	private Vector3 offset;
	//kondisi stay diinisiasi ketika tekan dan masuk bidang foto
	private bool stay;

	// Use this for initialization
	void Start () {
		// Children index 0 is usually this object's own renderer and transform, so the loop skips
		// this transform.
		sprt_kuman = this.gameObject.GetComponentsInChildren <SpriteRenderer> ();
		trns_kuman = this.gameObject.GetComponentsInChildren <Transform> ();
		obj_sikat = GameObject.Find ("sikat"  );
		anim_sikat = GameObject.Find ("sikat_tubuh" ).GetComponent <Animator> ();
		ctl = GameObject.Find ("Control_Sikat").GetComponent <skt_control> ();
		// Picks a germ sprite once per area; the int range stays below variasi_kuman.Length.
		random_variasi = Random.Range (0, ctl.variasi_kuman.Length);




	}
	
	void FixedUpdate () {
		
		// Only the first two children entries are touched; this needs at least two of them.
		for (int i = 0; i < 2; i++) {
			
			if (trns_kuman [i] != this.transform) {
				
				trns_kuman [i].localPosition = new Vector2 (0, 0);
				trns_kuman [i].rotation = this.transform.rotation;
				// Dividing by the parent scale keeps germs at ukuran_kuman world size whatever
				// size the area is.
				trns_kuman [i].localScale = new Vector2 (ukuran_kuman / this.transform.lossyScale.x, ukuran_kuman / this.transform.lossyScale.y);

			




				if (waktu < max_waktu) {
					// Alpha falls to 0.5 as brushing nears max_waktu, then drops to fully clear.
					sprt_kuman [i].color = new Color (1, 1, 1, 1 - (waktu / (max_waktu * 2)));
				} else {
					sprt_kuman [i].color = new Color (1, 1, 1, 0);
				}

			

				sprt_kuman [i].sprite = ctl.variasi_kuman [random_variasi];

				}


		}
				
		//jika tekan di dalam bidang foto maka posisi sprite sikat mengikuti
		if (tekan) {
			
			
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z));
			// The brush follows the mouse in x but stays at this area's height.
			obj_sikat .transform.position = new Vector2 (curPosition.x,transform.position.y);




		} else if (!ctl.sedang_menyikat) {
			
			// Parks the brush offscreen at viewport (-1,-1) when nothing is being brushed.
			obj_sikat.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-1, -1, 1));

		}

		if (stay) {
			
			// Brushing time builds up only while the brush tip stays inside, capped at max_waktu.
			if (waktu < max_waktu) {
				waktu += Time.deltaTime;

			} else {
				waktu = max_waktu;
			}

		}
	
	}

	void OnMouseEnter(){
		tekan = true;
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z) );
		ctl.sedang_menyikat = true;

	}
	void OnMouseUp(){
		tekan = false;
		obj_sikat.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-1, -1, 1));
	}

	void OnMouseExit(){
		tekan = false;
	}



	void OnTriggerStay2D(Collider2D col){

		//jika sikat ada di bidang foto maka kondisi stay bernilai true
		if (col.gameObject.tag == "ujung") {

			stay = true;
			run_anim_sikat ();
		}

	}

	/// <summary>
	/// Any trigger leaving ends brushing, not only the tip.
	/// </summary>
	void OnTriggerExit2D(){
		
		//jika sikat tidak ada di dalam bidang foto maka kondisi stay bernilai false
		stay = false;
	}





	public void run_anim_sikat(){
		// Restarts the animation only when a different area starts, so it does not replay every
		// frame.
		if (!anim_sikat.GetCurrentAnimatorStateInfo (0).IsName (sub_bagian.ToString ())) {
			anim_sikat.Play (sub_bagian.ToString ());
		}
	}

}
