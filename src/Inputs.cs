/*
 * Shows an arrow texture on its GUITexture for the direction a controller expects next.
 */
using UnityEngine;

public class Inputs : MonoBehaviour {


	public Texture up;
	public Texture down;
	public Texture left;
	public Texture right;


	GUITexture gui;

	void Awake(){

		gui = GetComponent<GUITexture>();

	}

	/// <summary>
	/// Only the four straight directions have textures. Diagonals and middle leave the current
	/// texture unchanged.
	/// </summary>
	public void ChangeTexture(ControllerJoystick.Motion _motion){
		Texture current = null;
		if(_motion == ControllerJoystick.Motion.topMiddle){
			current = up;
		}
		else if(_motion == ControllerJoystick.Motion.bottomMiddle){
			current = down;	
		}
		else if(_motion == ControllerJoystick.Motion.left){
			current = left;	
		}
		else if(_motion == ControllerJoystick.Motion.right){
			current = right;	
		}
		if(current != null){
		gui.texture = current;
		}


	}
}
