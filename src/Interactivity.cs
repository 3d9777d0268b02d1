/*
 * Runs a one-second loop split into maxInputs slots, timed on the audio DSP clock. Each allowed
 * slot gets a mark placed at its fraction of the loop. Pressing Space near a mark arms that slot
 * and colours the mark red. Whenever the loop enters an armed slot, the clip plays and textureDown
 * is shown for releaseDelay seconds while a white dot sweeps across.
 */
using UnityEngine;

public class Interactivity : MonoBehaviour {

	public float bpm = 140;
	public int numBeatsPerSegment = 16;
	public float timeScale = 0.5f;

	public int maxInputs = 16;
	public int timeSamples;

	public float inputThreshlod = 0.1f;
	public double sourceTime;
	public double lastTime;

	public float releaseDelay = 0.1f;
	/// <summary>
	/// The slot last played in this loop, so each slot sounds once per pass. A value of -1 means
	/// none.
	/// </summary>
	int playingIndex = -1;


	public Texture textureDown;
	public Texture textureUp;


	public Transform whiteDot;
	public float whiteDotFrom;
	public float whiteDotTo;


	public GameObject markPrefab;

	[System.Serializable]
	public class markClass{

		public float normValue;
		public int inputId;
		public GameObject markGameObject;

		public markClass(){}

		public markClass(float _n, int _i, GameObject _g){
			normValue = _n;
			inputId = _i;
			markGameObject = _g;
		
		}

	}

	public float timeLine;
	int timeIndex;

	public bool[] inputs;
	public bool[] allowedInputs;
	public System.Collections.Generic.List<markClass> allowedInputsClasses;

	float releaseCpt;

	public int bite;
	void Start () {

		inputs = new bool[maxInputs];

		allowedInputsClasses = new System.Collections.Generic.List<markClass>();

		for (int i = 0; i < allowedInputs.Length; i++)
		{
			if(allowedInputs[i]){
				// The mark's loop position is its index over the array length; with 16 entries,
				// index 4 sits at 0.25.
				float value = (float) i / allowedInputs.Length;

				GameObject markGo = Instantiate(markPrefab, Vector3.zero, Quaternion.identity) as GameObject;

				markGo.transform.parent = transform;
				markGo.transform.localPosition = new Vector3(value,0,1);
				markGo.transform.localScale = Vector3.one;

				allowedInputsClasses.Add(new markClass(value,i, markGo));


			}
		
		}

		lastTime = AudioSettings.dspTime;


	}
	
	// Update is called once per frame
	void Update () {

		// Seconds since the current loop began, measured on the audio DSP clock.
		sourceTime = (AudioSettings.dspTime - lastTime);

		timeLine = (float) sourceTime;

		if(sourceTime > 1)
		{
			lastTime = AudioSettings.dspTime;

		}
		// The wrap also clears playingIndex, so armed slots fire again on the next pass.
		if(timeLine >= 1){
		
		lastTime = AudioSettings.dspTime;
		timeLine = 0;
		playingIndex = -1;
		}

		// A one-second loop mapped to slots 0 to maxInputs-1; with 16 inputs, 0.5 s gives slot 8.
		timeIndex = (int) Mathf.Floor(maxInputs * timeLine);

		Vector3 whiteDotPosition = whiteDot.localPosition;
		// Moves the dot from whiteDotFrom toward whiteDotTo by timeLine, without passing it; for
		// example, from 0 toward 0.8 at timeLine 0.5 gives x 0.5.
		whiteDotPosition.x = Mathf.MoveTowards(whiteDotFrom,whiteDotTo, timeLine);
		whiteDot.localPosition = whiteDotPosition;

		if (Input.GetKeyDown(KeyCode.Space)){

			// Selects the nearest mark closer than inputThreshlod. The distance does not wrap
			// around the loop, so a press at 0.97 is 0.97 away from a mark at 0.
			float minDif = 999;
			int inputHit = -1;
			GUITexture markHitGUI = null;

			foreach(markClass m in allowedInputsClasses){
		
				float markDif = Mathf.Abs(m.normValue - timeLine);

				if(markDif < inputThreshlod && markDif < minDif){
					minDif = markDif;
					inputHit = m.inputId;
					markHitGUI = m.markGameObject.GetComponent<GUITexture>();
				}
			}

			if(inputHit >= 0){
			// Armed slots are not cleared here, so they keep playing on every later pass.
			inputs[inputHit] = true;
				markHitGUI.color = Color.red;
			}
		
		}

		if(releaseCpt >0){

			releaseCpt -= Time.deltaTime;

		}
		else{
			guiTexture.texture = textureUp;
		
		}

		// The comparison with playingIndex stops the sound restarting on each frame spent inside
		// the same slot.
		if(inputs[timeIndex] && timeIndex != playingIndex){
			PlayAnimation(timeIndex);
		}


	}

	void PlayAnimation(int _v){

		playingIndex = _v;
		guiTexture.texture = textureDown;
		audio.Play();
		releaseCpt = releaseDelay;
	}
}
