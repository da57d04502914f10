// The host: does what Unity's player does with the scenes. It loads a scene's scripts, runs its frames and hands them
// the touches, keys and keyboard text of the commands it reads, one a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	public static void Main(string[] args)
	{
		// With no argument, play starts at MainMenu and reads its commands from standard input.
		Run(args.Length > 0 ? args[0] : "MainMenu", Console.In);
	}

	public static void Run(string scene, TextReader commands)
	{
		// The table is filled on every Run, and "call" searches only the types listed for the
		// loaded scene, so in Settings it reaches nothing.
		PlayerLoop.scenes["MainMenu"] = new Type[] { typeof(MainMenu) };
		PlayerLoop.scenes["Help"] = new Type[] { typeof(Help) };
		PlayerLoop.scenes["RoomSettings"] = new Type[] { typeof(RoomSettings) };
		PlayerLoop.scenes["Room"] = new Type[] { typeof(Add), typeof(CamSwap) };
		PlayerLoop.scenes["RoomPick"] = new Type[] { typeof(RoomPick) };
		PlayerLoop.scenes["Settings"] = new Type[0];
		// PlayerLoop is static, so a quit left by an earlier Run in the same process would end
		// this one at once.
		PlayerLoop.quit = false;
		PlayerLoop.Load(scene);
		Step();

		string line;
		// A quit stops the loop before the next line is read, so any later commands never run.
		while(!PlayerLoop.quit && (line = commands.ReadLine()) != null){
			// Text from '#' on is dropped, and a line left empty runs no frame.
			string command = line.Split('#')[0].Trim();
			// Only show and type take the rest of the line, so only they reach names with spaces
			// such as Main Camera.
			string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0)
				continue;
			if(words[0] == "tap"){
				Vector2 p = PlayerLoop.Centre(PlayerLoop.Lookup(words[1]));
				Step(Touch(TouchPhase.Began, p, Vector2.zero));
				Step(Touch(TouchPhase.Ended, p, Vector2.zero));
			}
			else if(words[0] == "drag"){
				Vector2 p = PlayerLoop.Centre(PlayerLoop.Lookup(words[1]));
				// The end point is in screen coordinates, read with the invariant culture; from p
				// (100, 200) to q (150, 200) the Moved touch has delta (50, 0).
				Vector2 q = new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
				Step(Touch(TouchPhase.Began, p, Vector2.zero));
				Step(Touch(TouchPhase.Moved, q, q - p));
				Step(Touch(TouchPhase.Ended, q, Vector2.zero));
			}
			else if(words[0] == "key" && words[1] == "escape"){
				Input.keyDown = KeyCode.Escape;
				Step();
			}
			else if(words[0] == "type"){
				// With no keyboard open the text is dropped, yet a frame still runs.
				if(TouchScreenKeyboard.current != null){
					TouchScreenKeyboard.current.text = command.Substring(4).Trim();
					TouchScreenKeyboard.current.done = true;
				}
				Step();
			}
			else if(words[0] == "click"){
				GameObject o = PlayerLoop.Lookup(words[1]);
				if(words.Length > 2)
					o = o.transform.GetChild(int.Parse(words[2])).gameObject;
				Button button;
				if(o.TryGetComponent(out button))
					button.onClick.Invoke();
				Step();
			}
			else if(words[0] == "call"){
				// A method found by name on any listed script runs on that script's component of
				// PlayerLoop.root, with a third word as its one int argument.
				foreach(Type script in PlayerLoop.scenes[Application.loadedLevelName]){
					MethodInfo method = script.GetMethod(words[1]);
					if(method != null)
						method.Invoke(PlayerLoop.root.GetComponent(script), words.Length > 2 ? new object[] { int.Parse(words[2]) } : null);
				}
				Step();
			}
			else if(words[0] == "frames"){
				// Stops early once a frame quits; a step that changes scene runs two frames but
				// counts once.
				for(int i = int.Parse(words[1]); i > 0 && !PlayerLoop.quit; i--)
					Step();
			}
			else if(words[0] == "show"){
				Show(command.Substring(4).Trim());
			}
			else{
				Console.WriteLine("Unknown command: " + line);
			}
		}
		PlayerPrefs.Save();
	}

	static Touch Touch(TouchPhase phase, Vector2 position, Vector2 delta)
	{
		return new Touch { phase = phase, position = position, deltaPosition = delta };
	}

	// One frame; where it loaded another scene, one more, so that the new scene has started.
	static void Step(params Touch[] touches)
	{
		string scene = Application.loadedLevelName;
		Input.touches = touches;
		PlayerLoop.Frame();
		if(Application.loadedLevelName != scene)
			PlayerLoop.Frame();
	}

	static void Show(string name)
	{
		// Parts follow a fixed order, and each component part is left out where that component is
		// missing, so "slika1: active, 0 children" means none of the text, texture or canvas ones.
		GameObject o = PlayerLoop.Lookup(name);
		string shown = name + ": " + (o.activeInHierarchy ? "active" : "inactive");
		GUIText guiText;
		TextMesh textMesh;
		Text uiText;
		GUITexture guiTexture;
		Canvas canvas;
		Light light;
		Renderer renderer;
		if(o.TryGetComponent(out guiText))
			shown += ", text \"" + guiText.text + "\"";
		if(o.TryGetComponent(out textMesh))
			shown += ", text \"" + textMesh.text + "\"";
		if(o.TryGetComponent(out uiText))
			shown += ", text \"" + uiText.text + "\"";
		if(o.TryGetComponent(out guiTexture))
			shown += guiTexture.texture != null ? ", texture" : ", no texture";
		if(o.TryGetComponent(out canvas))
			shown += canvas.enabled ? ", enabled" : ", disabled";
		shown += ", " + o.transform.childCount + " children, at " + Show(o.transform.position) + ", turned " + Show(o.transform.eulerAngles) + ", scale " + Show(o.transform.localScale);
		if(o.TryGetComponent(out light))
			shown += ", shadows " + light.shadows;
		if(o.TryGetComponent(out renderer))
			shown += ", shader " + renderer.material.shader.name;
		Console.WriteLine(shown.Replace("\n", "\\n"));
	}

	// Each number with at most two decimals, and no "-0".
	static string Show(Vector3 v)
	{
		// Adding 0 turns a rounded -0 into 0: -0.004 rounds to -0 and prints "0".
		return "(" + string.Join(", ", new float[] { v.x, v.y, v.z }.Select(f => (Math.Round(f, 2) + 0).ToString(CultureInfo.InvariantCulture))) + ")";
	}
}
