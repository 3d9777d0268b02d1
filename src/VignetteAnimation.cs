/*
 * Cycles the GUITexture through frames, showing each for about delayFrame seconds of
 * Time.deltaTime, then wrapping to the first.
 */
using UnityEngine;

public class VignetteAnimation : MonoBehaviour {

	public Texture[] frames;
	public float delayFrame = 0.1f;

	int frameIndex;
	float cptFrame;

	// Update is called once per frame
	void Update () {

		if(cptFrame > 0){
			cptFrame -= Time.deltaTime;
		}
		else{
			guiTexture.texture = frames[frameIndex];
			cptFrame = delayFrame;

			frameIndex ++;
			if(frameIndex >= frames.Length){
				frameIndex = 0;
			}
		}

	}
}
