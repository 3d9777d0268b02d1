/*
 * Switches to the next clip in musics, going back to the first after the last one.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public AudioClip[] musics;
	public int musicIndex;

	public void Activation(){
		// The index advances before playing, so a call made while on the last clip plays clip 0.
		musicIndex ++;
		if(musicIndex == musics.Length){
			musicIndex = 0;

		}
		audio.clip = musics[musicIndex];
		audio.Play();
	}

	void Update () {
	
	}

}
