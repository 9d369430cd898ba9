using UnityEngine;

/// <summary>
/// Moves to a random point on one viewport edge every frame at depth 1, and keeps target at the
/// view centre.
/// </summary>
public class mkn_spawner : MonoBehaviour {
	public int tempat;
	public float xmin;
	public float xmax;
	public float ymin;
	public float ymax;

	public Vector3 target;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The int range excludes 4, so tempat is 0 to 3. A value of 2 fixes x at 1 with a random
		// y, which is the right edge.
		tempat = Random.Range (0, 4);
		if (tempat == 0) {
			xmin = 0f;
			xmax = 1f;
			ymin = 1f;
			ymax = 1f;
		} else if (tempat == 1) {
			xmin = 0f;
			xmax = 1f;
			ymin = 0f;
			ymax = 0f;
		} else if (tempat == 2) {
			xmin = 1f;
			xmax = 1f;
			ymin = 0f;
			ymax = 1f;
		} else if (tempat == 3) {
			xmin = 0f;
			xmax = 0f;
			ymin = 0f;
			ymax = 1f;
		}
		transform.position = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(xmin, xmax), Random.Range(ymin, ymax), 1))	;
		target = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 1))	;
	}
}
