/*
 * Reads the raw Horizontal and Vertical axes each frame, turns them into one of nine directions,
 * and steps through the combo array whenever the current direction equals the expected step. Each
 * matched step that is not middle plays the next clip from sounds in rotation and shows
 * textureDown for delayTexture seconds. After the combo has been completed victoryMin times, the
 * next completion hands over: the music changes, the next controller, vignette, end screen and
 * next GUI texture are enabled, and this component disables itself. The linked Inputs component is
 * told which direction is expected next.
 */
using UnityEngine;
[RequireComponent (typeof(VignetteAnimation))]
[RequireComponent (typeof(GUITexture))]

public class ControllerJoystick : MonoBehaviour {

	public Inputs inputScript;

	public Texture textureUp;
	public Texture textureDown;
	public float delayTexture = 0.1f;

	/// <summary>
	/// Counts completed combos that did not yet trigger the handover; it is reset to 0 once the
	/// handover happens.
	/// </summary>
	int victories;
	public int victoryMin = 3;

	/// <summary>
	/// Seconds left before the button texture returns to textureUp; new sounds only play once it
	/// reaches zero.
	/// </summary>
	float cptTexture;

	public enum Motion
	{
		topLeft,
		topMiddle,
		topRight,
		left,
		middle,
		right,
		bottomLeft,
		bottomMiddle,
		bottomRight	
	}

	public Motion[] combo;

	Motion inputMotion;
	Motion lastMotion;

	public Vector2 inputs;

	public int inputIndex;

	MusicPlayer player;
	
	public ControllerJoystick nextController;
	public GUITexture nextGuiTexture;
	VignetteAnimation vignette;

	public bool hideArrowOnDefault;


	public AudioClip[] sounds; 
	int soundIndex;

	public EndScreen endScreen;
	public bool dontChangeMusic;

	void Awake(){

		player = FindObjectOfType(typeof(MusicPlayer)) as MusicPlayer;

		// A controller that starts disabled is shown darkened until it is enabled.
		if(!enabled){
			guiTexture.color = new Color(0.1f,0.1f,0.1f,0.5f);
		}

		vignette = GetComponent<VignetteAnimation>();
		
	}
	// Use this for initialization
	void Start () {
	
		guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);

	}
	
	// Update is called once per frame
	void Update () {
	
		inputs = new Vector2(Input.GetAxisRaw("Horizontal"),Input.GetAxisRaw("Vertical"));
		inputMotion = getInputMotion(inputs);

		if(cptTexture > 0){
			cptTexture -= Time.deltaTime;
		}
		else{
			guiTexture.texture = textureUp;
		}

		// The check runs every frame, so holding one direction also passes the following step when
		// that step expects the same direction.
		if(inputMotion == combo[inputIndex]){

			// A middle step still advances the combo, but silently and without the pressed
			// texture.
			if(cptTexture <= 0 && inputMotion != Motion.middle){
				audio.clip = sounds[soundIndex];
				audio.Play();

				soundIndex ++;

				if(soundIndex >= sounds.Length){
					soundIndex = 0;
				
				}


				guiTexture.texture = textureDown;
				cptTexture = delayTexture;
			}
			inputIndex ++;
			if(inputIndex >= combo.Length){
				// With victoryMin 3, completions one to three raise victories to 3 and the fourth
				// completion triggers the handover.
				if(victories >= victoryMin){
					if(!dontChangeMusic){
						player.Activation();
					}
					if(nextController != null){
						nextController.enabled = true;
					}
					vignette.enabled = true;
					if(inputScript != null){
					inputScript.guiTexture.enabled = false;
					}
					if(nextController != null){
						nextController.inputScript.guiTexture.enabled = true;
					}
					if(nextGuiTexture != null){
						nextGuiTexture.enabled = true;
					}
					if(endScreen != null){
						endScreen.enabled = true;
					}
					enabled = false;
					victories = 0;
					print("fuck");
				}
				else{
					victories ++;
				}
				inputIndex = 0;


			}
			// After a wrap, inputIndex is 0, so the arrow shows the first step of the combo again.
			inputScript.ChangeTexture(combo[inputIndex]);
		}




		lastMotion = inputMotion;


	}

	/// <summary>
	/// Uses a 0.5 dead zone on each axis, so (0.7, 0.2) gives right and (0.7, 0.7) gives topRight.
	/// A value of exactly ±0.5 meets none of the tests and gives middle.
	/// </summary>
	Motion getInputMotion(Vector2 i){

		if(i == Vector2.zero){
			return Motion.middle;
		}

		Motion motion = Motion.middle;

		if(i.x < -0.5f && i.y > 0.5f){motion = Motion.topLeft;}
		if(i.x > -0.5f && i.x < 0.5f && i.y > 0.5f){motion = Motion.topMiddle;}
		if(i.x > 0.5f && i.y > 0.5f){motion = Motion.topRight;}
		if(i.x < -0.5f && i.y > -0.5f && i.y < 0.5f){motion = Motion.left;}
		if(i.x > 0.5f && i.y > -0.5f && i.y < 0.5f){motion = Motion.right;}
		if(i.x < -0.5f && i.y < -0.5f){motion = Motion.bottomLeft;}
		if(i.x > -0.5f && i.x < 0.5f && i.y < -0.5f){motion = Motion.bottomMiddle;}
		if(i.x > 0.5f && i.y < -0.5f){motion = Motion.bottomRight;}

		return motion;
	}


}
