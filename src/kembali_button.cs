using UnityEngine;
using UnityEngine.UI;
public class kembali_button : MonoBehaviour {

	private Button this_but;

	// Use this for initialization
	void Start () {
		this_but = GetComponent<Button>();
	}
	
	// Update is called once per frame
	void Update () {
		// Escape acts as this button while it is clickable; on the main menu with no clickable
		// button it quits instead.
		if (Input.GetKeyDown(KeyCode.Escape) && this_but.interactable)
		{
			this_but.onClick.Invoke();
		}else if (Input.GetKeyDown (KeyCode.Escape) && Application.loadedLevelName =="main_menu") {
			Application.Quit ();
			print ("quit");
		}
	}
}
