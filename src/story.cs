/*
 * Plays an Animator state once over one second with a sine ease-out, driving its normalized time
 * by hand after play_tweenanimasi starts it.
 */
using UnityEngine;

public class story : MonoBehaviour {


    public float nomor_frame;
    public float drajat_sin;
    Animator anim_this;
    public bool is_play;
    string nama_state;

	// Use this for initialization
	void Start () {
        anim_this = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

        if (is_play)
        {
            if (drajat_sin < 90)
            {
                drajat_sin += Time.deltaTime * 90;
            }
            else
            {
                drajat_sin = 90;
                is_play = false;
            }
            // At 0.5 seconds the angle is 45 and the frame about 0.707; an angle past 90 is
            // clamped on the next frame, giving exactly 1.
            nomor_frame = Mathf.Sin(drajat_sin * Mathf.Deg2Rad);
            anim_this.Play(nama_state, 0, nomor_frame);
        }
	
	}

    public void inisiasi()
    {
        nomor_frame = 0;
        drajat_sin = 0;
        
    }


    public void play_tweenanimasi(string nama_anim)
    {
        inisiasi();
        nama_state = nama_anim;
        is_play = true;
    }
}
