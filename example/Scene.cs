/*
 * Builds the game's scene in code and drives it from lines of text. Build wires the music player,
 * two chained end screens, two combo panels with hint arrows, a scrolling strip, a help drawer and
 * a beat track into static fields that Program and the tests read. Play turns each line into
 * Engine.Step calls. It prints the engine's log after each frame and a Describe summary after each
 * line, and rebuilds the scene whenever a level load is flagged.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

// The game's scene, built in code as Unity would load it, with blank placeholder textures and clips.
public static class Scene {

	public static MusicPlayer music;
	public static ControllerJoystick panel1, panel2;
	public static EndScreen end1, end2;
	public static comboHelp strip;
	public static InputHelp help;
	public static Interactivity track;

	static Texture up = new Texture("arrowUp"), down = new Texture("arrowDown"), left = new Texture("arrowLeft"), right = new Texture("arrowRight");

	public static void Build(){
		// Empties the object list and clears the level-load and quit flags, so a rebuild after a
		// level load starts from nothing; time and the log carry on.
		Engine.Clear();

		music = new GameObject("music").AddComponent<MusicPlayer>();
		music.gameObject.AddComponent<AudioSource>();
		music.musics = new AudioClip[]{ new AudioClip("music0"), new AudioClip("music1") };

		// end2 is built before end1 because end1 takes it as its next screen; likewise panel2
		// comes before panel1, which points at it.
		end2 = MakeEndScreen("end2", null);
		end2.Interactivity = true;
		end1 = MakeEndScreen("end1", end2);

		panel2 = Panel("panel2", up, ControllerJoystick.Motion.topMiddle, ControllerJoystick.Motion.middle, ControllerJoystick.Motion.bottomMiddle, ControllerJoystick.Motion.middle);
		panel2.endScreen = end1;
		panel2.dontChangeMusic = true;
		// Engine.Step skips disabled components, so panel2 neither starts nor updates until
		// something enables it.
		panel2.enabled = false;
		panel2.inputScript.guiTexture.enabled = false;

		panel1 = Panel("panel1", right, ControllerJoystick.Motion.right, ControllerJoystick.Motion.middle, ControllerJoystick.Motion.left, ControllerJoystick.Motion.middle);
		panel1.nextController = panel2;
		panel1.nextGuiTexture = Show("nextPanel").GetComponent<GUITexture>();
		panel1.nextGuiTexture.enabled = false;

		strip = Show("comboStrip").AddComponent<comboHelp>();
		strip.speed = 50;

		help = new GameObject("help").AddComponent<InputHelp>();
		help.combo = new Texture("helpCombos");
		help.position = new Rect(0.25f, 0.75f, 0.5f, 0.125f);
		help.texCoords = new Rect(0, 0, 1, 1);

		track = Show("track").AddComponent<Interactivity>();
		track.gameObject.AddComponent<AudioSource>().clip = new AudioClip("beat");
		track.textureUp = track.guiTexture.texture;
		track.textureDown = new Texture("trackDown");
		track.whiteDot = Show("whiteDot").transform;
		track.whiteDotTo = 1;
		track.markPrefab = Show("mark");
		// Taken out of the object list, so the engine never runs its components and Describe never
		// lists it; only markPrefab holds it.
		Engine.objects.Remove(track.markPrefab);
		track.allowedInputs = new bool[track.maxInputs];
		// Arms every fourth slot from 0: with a maxInputs of 16 that is slots 0, 4, 8 and 12.
		for(int i = 0; i < track.allowedInputs.Length; i += 4){
			track.allowedInputs[i] = true;
		}
	}

	static GameObject Show(string name){
		GameObject g = new GameObject(name);
		g.AddComponent<GUITexture>().texture = new Texture(name);
		return g;
	}

	static EndScreen MakeEndScreen(string name, EndScreen next){
		EndScreen screen = Show(name).AddComponent<EndScreen>();
		screen.guiTexture.enabled = false;
		screen.enabled = false;
		screen.nextTexture = new Texture(name + "Text");
		screen.nextScreen = next;
		screen.player = music;
		return screen;
	}

	static ControllerJoystick Panel(string name, Texture arrow, params ControllerJoystick.Motion[] combo){
		ControllerJoystick panel = Show(name).AddComponent<ControllerJoystick>();
		panel.gameObject.AddComponent<AudioSource>();
		panel.textureUp = panel.guiTexture.texture;
		panel.textureDown = new Texture(name + "Down");
		panel.sounds = new AudioClip[]{ new AudioClip(name + "Sound0"), new AudioClip(name + "Sound1") };
		panel.combo = combo;
		panel.victoryMin = 1;

		// Found only if adding ControllerJoystick brought a VignetteAnimation with it; otherwise
		// vignette is null and the next line throws.
		VignetteAnimation vignette = panel.GetComponent<VignetteAnimation>();
		vignette.enabled = false;
		vignette.frames = new Texture[]{ new Texture(name + "Frame0"), new Texture(name + "Frame1"), new Texture(name + "Frame2") };

		panel.inputScript = Show(name + "Hint").AddComponent<Inputs>();
		panel.inputScript.guiTexture.texture = arrow;
		panel.inputScript.up = up;
		panel.inputScript.down = down;
		panel.inputScript.left = left;
		panel.inputScript.right = right;
		return panel;
	}

	// One line a step: "N H V [space]" holds the axes at H and V for N frames, Space going down on
	// the first. Prints each sound, print() and level load as it happens, then what the screen shows.
	public static void Play(TextReader input, TextWriter output){
		string line;
		while(!Engine.quit && (line = input.ReadLine()) != null){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Lines with fewer than three words, blank ones included, are skipped; a non-number in
			// the first three throws from Parse.
			if(words.Length < 3){
				continue;
			}
			int frames = int.Parse(words[0]);
			float h = float.Parse(words[1], CultureInfo.InvariantCulture);
			float v = float.Parse(words[2], CultureInfo.InvariantCulture);
			for(int i = 0; i < frames && !Engine.quit; i++){
				// Space counts only on a line's first frame: "5 1 0 space" gives five frames at h
				// 1, v 0, with Space going down on frame one.
				Engine.Step(h, v, i == 0 && words.Length > 3 && words[3] == "space");
				foreach(string e in Engine.log){
					output.WriteLine(Engine.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + e);
				}
				Engine.log.Clear();
				if(Engine.levelLoaded){
					// Build's Clear resets levelLoaded, so each load rebuilds once and the rest of
					// the line's frames run on the new objects.
					Build();
				}
			}
			output.WriteLine(Describe());
		}
	}

	static string Describe(){
		string shown = Engine.time.ToString("0.00", CultureInfo.InvariantCulture);
		// Lists, in creation order, each object whose GUITexture is enabled, as its name, texture
		// and color.
		foreach(GameObject g in Engine.objects){
			GUITexture gui = g.GetComponent<GUITexture>();
			if(gui != null && gui.enabled){
				shown += " | " + g.name + " " + gui.texture + " " + gui.color;
			}
		}
		return shown + " | strip x " + strip.guiTexture.pixelInset.x + " | dot x " + track.whiteDot.localPosition.x + " | drew " + string.Join(", ", Engine.drawn);
	}
}
