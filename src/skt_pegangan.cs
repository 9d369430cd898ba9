using UnityEngine;


public class skt_pegangan : MonoBehaviour {
	public Transform asal;
	public bool tekan;

	private Vector3 screenPoint;
	private Vector3 offset;

	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {

		//jika dimouse down, maka posisi pusat sprite akan mengikuti mouse
		//jika sprite sprite mouse berubah jadi posisi asal, jika tidak maka sprite diam di posisi itu
		if (tekan) {



			// Only vertical drags move it: x stays fixed and the offset keeps the grab point under
			// the finger.
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(transform.position.x,Input.mousePosition.y,screenPoint.z)) + offset;
		}else {
			// Snaps back to asal whenever it is not held.
			transform.position = asal.position;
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
