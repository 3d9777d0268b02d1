/*
 * Scrolls the GUITexture's pixel inset left at speed pixels per second, jumping back to 0 past -32
 * to loop.
 */
using UnityEngine;

public class comboHelp : MonoBehaviour {

	public float speed;

	GUITexture gui;

	void Start () {
		gui = GetComponent<GUITexture>();
	
	}
	
	// Update is called once per frame
	void Update () {
	
		Rect st = gui.pixelInset;

		st.x -= Time.deltaTime * speed;

		if(st.x < -32){
			st.x = 0;
		
		}

		gui.pixelInset = st;

	}
}
