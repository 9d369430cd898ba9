/*
 * Counts seconds and loads next_scene once the count reaches set_time_to_change; a value of 3
 * switches after three seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class splash : MonoBehaviour {
    public float set_time_to_change;
    public float get_time;
    public string next_scene;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        get_time += Time.deltaTime;
        if(get_time >=set_time_to_change)
        {
            SceneManager.LoadScene(next_scene);
           

        }

	}
}
