using UnityEngine;

public class view_to_world : MonoBehaviour {

    public Vector2 pos;
    Vector2 pos_awal;

	// Use this for initialization
	void Start () {
        // pos_awal is stored but never read here.
        pos_awal = Camera.main.WorldToViewportPoint(new Vector2(transform.position.x, transform.position.y));
	}
	
	// Update is called once per frame
	void Update ()
    {        

        // Pins the object to viewport coordinates pos, where 0 to 1 spans the screen, at depth 0.5
        // from the camera.
        this.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(pos.x,pos.y,0.5f));        
	}
}
