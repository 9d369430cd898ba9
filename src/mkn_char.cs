/*
 * Handles the character touching falling objects. It destroys each one and changes health and
 * score on the mkn_control under "Control_Makan".
 */
using UnityEngine;

public class mkn_char : MonoBehaviour {

	mkn_control ctl;

	// Use this for initialization
	void Start () {
		ctl = GameObject.Find ("Control_Makan").GetComponent<mkn_control> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerStay2D(Collider2D coll){
		if (coll.gameObject.tag == "makanan_jahat") {
			Destroy (coll.gameObject);
			if (ctl.kesehatan_now > 0) {
				ctl.kesehatan_now -= ctl.pengurangan_kesehatan;
			}else {
				ctl.kesehatan_now = 0;
			}
		}

		if (coll.gameObject.tag == "makanan_baik") {
			Destroy (coll.gameObject);
			// Gains apply only while health is above zero. The 100 check comes before adding, so
			// 95 plus 10 gives 105 until a later hit resets it to 100.
			if (ctl.kesehatan_now > 0) {
				ctl.skor += ctl.penambahan_skor;
				if (ctl.kesehatan_now < 100) {
					ctl.kesehatan_now += ctl.penambahan_kesehatan;
				} else {
					ctl.kesehatan_now = 100;
				}
			}
		}





	}
}
