/*
 * Ends a timed stage on a shared skt_control: Start loads this stage's times into it, and Update,
 * once time is used up, records the result, shows obj_next and, if a follow-up exists, resets the
 * controller for it.
 */
using UnityEngine;

public class skt_skt : MonoBehaviour {

    skt_control ctl;
    public GameObject obj_next;

    public float set_wkt_max_display;
	public float set_wkt_diberikan;
    public bool ada_lanjutannya ;

    public game_control gc;
    public int urutan;

	void Start () {
        gc = GameObject.Find("game_control").GetComponent<game_control>();
        ctl = GameObject.Find("Control_Sikat").GetComponent<skt_control>();	
        ctl.wkt_max_display = set_wkt_max_display;
        ctl.wkt_diberikan = set_wkt_diberikan;
        ctl.wkt_sisa = set_wkt_diberikan;
	}
	
	// Update is called once per frame
	void Update () {
        if (ctl.wkt >= ctl.wkt_max ||ctl.wkt_sisa <=0 )
        {
            ctl.berakhir = true;
            obj_next.SetActive(true);
            ctl.urutan = urutan;
            ctl.wkt_sisa_utk_hitung = ctl.wkt_sisa;
            if (ada_lanjutannya)
            {
                ctl.hitung_bintang();
                ctl.wkt = 0;
                gameObject.SetActive(false);
                ctl.inisiasi();
                // Written after inisiasi so this stage's values replace whatever it sets; wkt_sisa
                // is not restored here.
                ctl.wkt_max_display = set_wkt_max_display;
                ctl.wkt_diberikan = set_wkt_diberikan;
            }
        }
	}
}
