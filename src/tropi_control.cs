/*
 * Shows the trophy screen in two phases through tween_anim: on enable it plays "in" with kurvAwal
 * and reads the trophy count from game_control, then Update switches to the count's own state once
 * "in" has finished.
 */
using UnityEngine;

public class tropi_control : MonoBehaviour {

    public tween_anim ta;
    public AnimationCurve kurvAwal;
    public AnimationCurve kurvPiala1;
    public AnimationCurve kurvPiala2;
    public AnimationCurve kurvPiala3;

    public int jumlahPiala;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        ta = gameObject.GetComponent<tween_anim>();
        ta.mykurv = kurvAwal;
        ta.play_anim("in");
        jumlahPiala =  GameObject.Find("game_control").GetComponent<game_control>().piala;
    }
	
	// Update is called once per frame
	void Update () {
        if (jumlahPiala > 0)
        {
            // play_anim resets x to 0, which stops this firing again on the next frames; a count
            // of 2 plays tropi_2piala with kurvPiala2, and counts above 3 keep kurvAwal.
            if (ta.this_anim.GetCurrentAnimatorStateInfo(0).IsName("in") && ta.x >= 1)
            {
                ta.play_anim("tropi_" + jumlahPiala.ToString() + "piala");
                if (jumlahPiala == 1)
                {
                    ta.mykurv = kurvPiala1;
                }
                if (jumlahPiala == 2)
                {
                    ta.mykurv = kurvPiala2;
                }
                if (jumlahPiala == 3)
                {
                    ta.mykurv = kurvPiala3;
                }
            }
        }
	}
}
