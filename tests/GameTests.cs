/*
 * Plays scripted input through Scene and checks the sounds, textures, colours and flags that
 * result. Each test rebuilds the scene, then feeds lines through Play, which leaves Scene's static
 * fields pointing at the objects it drove. Pass1 and Pass2 are the input for one completed combo
 * on each panel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's scene, run one after another.
public class GameTests {

	/// <summary>
	/// Five frames each of right, centred, left and centred on the horizontal axis; Pass2 does the
	/// same with up and down on the vertical axis.
	/// </summary>
	const string Pass1 = "5 1 0\n5 0 0\n5 -1 0\n5 0 0\n";
	const string Pass2 = "5 0 1\n5 0 0\n5 0 -1\n5 0 0\n";

	static string Play(string moves){
		StringWriter output = new StringWriter();
		Scene.Play(new StringReader(moves), output);
		return output.ToString();
	}

	static int Count(string text, string part){
		// Counts the pieces left after splitting, minus one: "a b a" split on "a" gives three
		// pieces, so the count is 2.
		return text.Split(part).Length - 1;
	}

	[Fact]
	public void WinningAPanelsComboHandsOnToTheNextPanel(){
		Scene.Build();
		string heard = Play("1 1 0");
		Assert.Contains("sound panel1Sound0", heard);
		Assert.Equal("panel1Down", Scene.panel1.guiTexture.texture.name);
		Play("4 1 0\n5 0 0");
		Assert.Equal("panel1", Scene.panel1.guiTexture.texture.name);
		Assert.Equal("arrowLeft", Scene.panel1.inputScript.guiTexture.texture.name);
		Play("5 -1 0\n5 0 0");
		Assert.True(Scene.panel1.enabled);
		Assert.Equal(new Color(0.1f, 0.1f, 0.1f, 0.5f), Scene.panel2.guiTexture.color);

		// A combo must be completed twice before its panel counts as won: the moves above made one
		// pass, and this is the second.
		heard = Play(Pass1);
		Assert.Contains("sound music1", heard);
		Assert.False(Scene.panel1.enabled);
		Assert.True(Scene.panel1.GetComponent<VignetteAnimation>().enabled);
		Assert.False(Scene.panel1.inputScript.guiTexture.enabled);
		Assert.True(Scene.panel2.enabled);
		Assert.True(Scene.panel2.inputScript.guiTexture.enabled);
		Assert.True(Scene.panel1.nextGuiTexture.enabled);
		Play("1 0 0");
		// One frame later panel2 is back at the stub's default grey.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), Scene.panel2.guiTexture.color);
	}

	[Fact]
	public void AWrongMotionAdvancesNoCombo(){
		Scene.Build();
		string heard = Play("5 -1 0\n5 0 1\n5 -1 1");
		Assert.Equal(0, Scene.panel1.inputIndex);
		Assert.DoesNotContain("sound", heard);
	}

	[Fact]
	public void TheHintArrowShowsOnlyStraightDirections(){
		Scene.Build();
		Play("1 0 0");
		Inputs hint = Scene.panel1.inputScript;
		hint.ChangeTexture(ControllerJoystick.Motion.topMiddle);
		Assert.Equal("arrowUp", hint.guiTexture.texture.name);
		hint.ChangeTexture(ControllerJoystick.Motion.bottomMiddle);
		Assert.Equal("arrowDown", hint.guiTexture.texture.name);
		hint.ChangeTexture(ControllerJoystick.Motion.right);
		Assert.Equal("arrowRight", hint.guiTexture.texture.name);
		hint.ChangeTexture(ControllerJoystick.Motion.left);
		// Diagonal and centred motions leave the previous arrow in place.
		hint.ChangeTexture(ControllerJoystick.Motion.topLeft);
		hint.ChangeTexture(ControllerJoystick.Motion.middle);
		Assert.Equal("arrowLeft", hint.guiTexture.texture.name);
	}

	[Fact]
	public void MusicMovesOnAndWraps(){
		Scene.Build();
		Engine.log.Clear();
		Scene.music.Activation();
		Scene.music.Activation();
		// With two clips, two calls move on to the second and then wrap back to the first.
		Assert.Equal(new[]{ "sound music1", "sound music0" }, Engine.log);
	}

	[Fact]
	public void AWonPanelShowsItsFramesInALoop(){
		Scene.Build();
		Play(Pass1);
		Assert.False(Scene.panel1.GetComponent<VignetteAnimation>().enabled);
		Play(Pass1);
		List<string> shown = new List<string>();
		// Forty frames of 0.02 s make 0.8 s, long enough for the 0.1 s frames to come round; only
		// changes are recorded.
		for(int i = 0; i < 40; i++){
			Play("1 0 0");
			string texture = Scene.panel1.guiTexture.texture.name;
			if(shown.Count == 0 || shown[shown.Count - 1] != texture){
				shown.Add(texture);
			}
		}
		Assert.Equal(new[]{ "panel1Frame0", "panel1Frame1", "panel1Frame2", "panel1Frame0" }, shown.Take(4));
	}

	[Fact]
	public void EndScreensActOnceThenTheLastListens(){
		Scene.Build();
		Play(Pass1 + Pass1 + Pass2 + Pass2);
		Assert.True(Scene.end1.enabled);
		string heard = Play("60 0 0");
		Assert.Equal(1, Count(heard, "sound music0"));
		Assert.Equal(1, Count(heard, "sound music1"));
		Assert.False(Scene.end1.enabled);
		Assert.Equal("end1Text", Scene.end1.guiTexture.texture.name);
		Assert.True(Scene.end2.enabled);
		Assert.Equal("end2Text", Scene.end2.guiTexture.texture.name);

		ControllerJoystick won = Scene.panel1;
		// One frame up while end2 listens loads level 0, and Play rebuilds the scene, so panel1 is
		// a new object.
		Assert.Contains("load level 0", Play("1 0 1"));
		Assert.NotSame(won, Scene.panel1);
		Assert.True(Scene.panel1.enabled);
	}

	[Fact]
	public void TheHelpIsDrawnInItsPositionScaledToTheScreen(){
		Scene.Build();
		// The help rect (0.25, 0.75, 0.5, 0.125) scaled by the stub's 800 by 600 screen.
		Assert.Contains("helpCombos in " + new Rect(200, 450, 400, 75), Play("1 0 0"));
	}

	[Fact]
	public void TheHelpStripScrollsLeftAndWraps(){
		Scene.Build();
		Play("10 0 0");
		// A speed of 50 at 0.02 s a frame moves one pixel per frame, so ten frames give -10.
		Assert.Equal(-10, Scene.strip.guiTexture.pixelInset.x);
		Play("23 0 0");
		// Thirty-three frames in all would give -33 without a wrap.
		Assert.Equal(0, Scene.strip.guiTexture.pixelInset.x);
	}

	[Fact]
	public void SpaceNearAMarkArmsItsSlotWhichPlaysOnceALoop(){
		Scene.Build();
		Play("12 0 0\n1 0 0 space");
		Assert.Equal(0.24, Scene.track.whiteDot.localPosition.x, 3);
		// The allowed slots are 0, 4, 8 and so on, so slot 4 belongs to the second mark, index 1.
		Assert.True(Scene.track.inputs[4]);
		Assert.Equal(Color.red, Scene.track.allowedInputsClasses[1].markGameObject.GetComponent<GUITexture>().color);
		Assert.Contains("sound beat", Play("1 0 0"));
		Assert.Equal("trackDown", Scene.track.guiTexture.texture.name);
		Play("10 0 0");
		Assert.Equal("track", Scene.track.guiTexture.texture.name);
		Assert.Equal(1, Count(Play("60 0 0"), "sound beat"));
		AudioSettings.dspTime += 1;
		Assert.Contains("sound beat", Play("20 0 0"));
	}

	[Fact]
	public void SpaceFarFromEveryMarkArmsNothing(){
		Scene.Build();
		string heard = Play("6 0 0\n1 0 0 space\n60 0 0");
		Assert.DoesNotContain(true, Scene.track.inputs);
		Assert.DoesNotContain("sound beat", heard);
	}

	[Fact]
	public void TheStartPlaysTypedInputUntilQuit(){
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader(Pass1 + Pass1 + Pass2 + Pass2 + "60 0 0\n1 0 -1\n5 1 0\n"));
		Console.SetOut(output);
		// Runs Program's top-level statements, which read Console.In and write Console.Out.
		typeof(Scene).Assembly.EntryPoint.Invoke(null, new object[]{ new string[0] });
		string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Contains(lines, l => l.EndsWith("sound panel2Sound1"));
		// Once quit is set, Play writes one last Describe and reads no further lines, so the quit
		// entry comes second to last.
		Assert.EndsWith(" quit", lines[lines.Length - 2]);
		Assert.Contains("| end2 end2Text", lines[lines.Length - 1]);
	}
}
