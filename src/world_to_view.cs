using UnityEngine;

public class world_to_view : MonoBehaviour {

    public Vector2 pos_awal;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Refreshed every frame with the object's current viewport position.
        pos_awal = Camera.main.WorldToViewportPoint(new Vector2(transform.position.x, transform.position.y)); 

	}
}
