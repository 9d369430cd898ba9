/*
 * Drives an Animator state by hand: each frame x moves from 0 to 1 over duration seconds, mykurv
 * maps it to a normalized time and the state is played at that point; play_anim restarts it with a
 * new state.
 */
using UnityEngine;

public class tween_anim : MonoBehaviour {


    //linier
    //slow
    //fast to slow
    //slow to fast

    public enum tipe_tween { linier, slow_end, fast_to_slow, slow_to_fast };
    public tipe_tween tipe;

    public float no_frame;
    public Animator this_anim;
    public float x;
    public string nama_state_anim;
    public float duration;
    public AnimationCurve mykurv;

	// Use this for initialization
	void Start () {
        this_anim = GetComponent<Animator>();

	}


    void OnEnable()
    {
        this_anim = GetComponent<Animator>();
        no_frame = 0;
        x = 0;
    }

	// Update is called once per frame
	void Update () {


        if (Input.GetKeyUp(KeyCode.R))
        {
            x = 0;
        }

        if (x < 1)
        {
            // Guards the division below; a duration of 2 adds half of deltaTime per frame,
            // reaching 1 after two seconds.
            if (duration == 0)
            {
                duration = 1;
            }
            x += Time.deltaTime * (1 / duration);

        }
        else
        {
            x = 1;
        }

        no_frame = mykurv.Evaluate(x);
        this_anim.Play(nama_state_anim, 0, no_frame);
    }

    public void play_anim(string nama)
    {
        x = 0;
        no_frame = 0;
        nama_state_anim = nama;
    }

    public void pilih_tipe_tween(tipe_tween t)
    {
        tipe = t;
    }
}
