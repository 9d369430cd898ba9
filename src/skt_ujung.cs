/*
 * Records which upper end marker the tip touched first while pegangan_atas is pressed: 1 for
 * atas_awal, 2 for atas_akhir, 0 for none.
 */
using UnityEngine;

public class skt_ujung : MonoBehaviour {


    public skt_pegangan pggn;
    public int gerak_Dari_awal;
    public float wkt;
    public float durasi;
    public Vector2 ini;

	void Start () {
        pggn = GameObject.Find("pegangan_atas").GetComponent<skt_pegangan>();
    }
	
	// Update is called once per frame
	void Update () {
        if (pggn.tekan==false)
        {
            gerak_Dari_awal = 0;
        }
        ini = transform.position;
	}

    void OnTriggerStay2D(Collider2D coll)
    {
        if (pggn.tekan)
        {
            if (coll.gameObject.name == "atas_awal")
            {
                // Only set from 0, so touching the other marker later keeps the first value until
                // a release or a trigger exit resets it.
                if (gerak_Dari_awal == 0)
                {
                    gerak_Dari_awal = 1;
                }
            }
            else
            if (coll.gameObject.name == "atas_akhir")
            {
                if (gerak_Dari_awal == 0)
                {
                    gerak_Dari_awal = 2;
                }
            }
        }
    }

    void OnTriggerExit2D()
    {
        // Leaving any trigger clears it.
        gerak_Dari_awal = 0;
    }
}
