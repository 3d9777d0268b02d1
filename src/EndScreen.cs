/*
 * Waits delay seconds, then runs once: it enables the next screen, advances the music and swaps in
 * nextTexture. Without Interactivity it then disables itself. With Interactivity it keeps polling
 * the vertical axis, where up reloads the current level and down quits. The polling already runs
 * while the delay is counting down.
 */
using UnityEngine;

public class EndScreen : MonoBehaviour {

	public Texture nextTexture;

	public EndScreen nextScreen;
	public MusicPlayer player;

	public float delay = 0.25f;

	public bool Interactivity;
	bool shown;

	void Start(){
		guiTexture.enabled = true;
	}

	void Update(){

		if(delay > 0){
			delay -= Time.deltaTime;
		}
		else if(!shown){
			shown = true;
			if(nextScreen != null){
				nextScreen.enabled = true;
			}
			if(player != null){
				player.Activation();
			}
			if(nextTexture != null){
				guiTexture.texture = nextTexture;
			}

			if(!Interactivity){
			enabled = false;
			}
		
		}

		if(!Interactivity){
			return;
		}

		if(Input.GetAxisRaw("Vertical") > 0){
			Application.LoadLevel(Application.loadedLevel);
		
		}
		else if(Input.GetAxisRaw("Vertical") < 0){
			Application.Quit();
		}
	}
}
