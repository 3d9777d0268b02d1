using UnityEngine;

public class InputHelp : MonoBehaviour {

	public Texture combo;
	public Rect position;
	public Rect texCoords;
	Rect normPosition;
	void Update () {
	
		// Width and height reuse position.x and position.y, so the rect size equals its offset.
		normPosition = new Rect(Screen.width*position.x, Screen.height*position.y, Screen.width*position.x, Screen.height*position.y);

	}

	void OnGUI(){
	
		GUI.DrawTextureWithTexCoords(normPosition,combo, texCoords);
	
	}
}
