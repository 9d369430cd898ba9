/*
 * Moves a spawned object straight toward "char" at the control's current speed, halved for
 * "makanan_jahat". It is destroyed on touching an "ujung" trigger or on a mouse click.
 */
using UnityEngine;

public class mkn_makanan : MonoBehaviour {
	public float kecepatan;
	mkn_control ctl;
	public Vector2 pos;
	public Transform ujung;
	Transform tujuan;


	// Use this for initialization
	void Start () {
		ctl = GameObject.Find ("Control_Makan").GetComponent<mkn_control> ();
		tujuan = GameObject.Find ("char").transform;
		// Speed is read once, so later increases only reach objects spawned afterwards.
		kecepatan = ctl.kecepatan_jatuh_now;
		if (this.tag == "makanan_jahat") {
			kecepatan = ctl.kecepatan_jatuh_now / 2 ;
		}
		pos = Camera.main.ViewportToWorldPoint (new Vector2 (0, 0));
	}

	// Update is called once per frame
	void Update () {
		transform.position = Vector2.MoveTowards (transform.position, tujuan.position, kecepatan * Time.deltaTime);
	}
	void FixedUpdate() {
		
	}
	void OnTriggerStay2D(Collider2D coll){
		if (coll.tag == "ujung") {
			Destroy (this.gameObject);
		}
	}

	void OnMouseDown(){
		Destroy (this.gameObject);
	}
}
