/*
 * Converts a screen-fraction rect to pixels every frame and draws the texCoords region of the
 * combo texture there.
 */
using UnityEngine;

public class InputHelp : MonoBehaviour {

	public Texture combo;
	public Rect position;
	public Rect texCoords;
	Rect normPosition;
	void Update () {
	
		normPosition = new Rect(Screen.width*position.x, Screen.height*position.y, Screen.width*position.width, Screen.height*position.height);

	}

	void OnGUI(){
	
		GUI.DrawTextureWithTexCoords(normPosition,combo, texCoords);
	
	}
}
