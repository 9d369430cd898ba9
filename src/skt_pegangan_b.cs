using UnityEngine;


public class skt_pegangan_b : MonoBehaviour {
	public bool tekan;

	private Vector3 screenPoint;
	private Vector3 offset;

	// Use this for initialization
	void Start () {


	}

	// Update is called once per frame
	void Update () {

		//jika dimouse down, maka posisi pusat sprite akan mengikuti mouse
		if (tekan) {
			// Same vertical drag, but it stays where it was dropped.
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(transform.position.x,Input.mousePosition.y,screenPoint.z)) + offset;
		}

		//saat mouse up, tekan bernilai false
		if (Input.GetMouseButtonUp (0)) {
			tekan = false;
		}
	}


	void OnMouseDown(){
		tekan = true;
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(transform.position.x,Input.mousePosition.y,screenPoint.z));
	}
}
