// The host's part: loads the main menu, then reads commands, one a line, until quit or the end of
// input, and runs frames in between. The scripts' prints and the sound lines appear as they happen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using iGUI;

static class Program
{
	const string help = "commands: click X Y | drag X1 Y1 X2 Y2 | hold X Y SECONDS | press NAME | wait SECONDS | look | quit";

	static void Main()
	{
		Levels.Register();
		Application.LoadLevel(0);
		// LoadLevel only marks the level. The first frame builds MainMenu at its end, and the
		// second runs Awake and Start for the new objects, so the menu is live before the first
		// command.
		Host.Frame();
		Host.Frame();
		Console.WriteLine(help);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				// The invariant culture makes "1.5" parse the same in any locale. A missing or
				// malformed number throws, and the catch below answers with the help line.
				float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
				switch (w[0])
				{
					case "click": Host.Click(F(1), F(2)); break;
					case "drag": Drag(F(1), F(2), F(3), F(4)); break;
					case "hold":
						Host.Mouse(F(1), F(2));
						Host.Button(true);
						// At the default 1/30 second a frame, "hold 480 320 2" keeps the button
						// down for 60 frames. The extra frame after release lets scripts see the
						// button up.
						Host.Run(F(3));
						Host.Button(false);
						Host.Frame();
						break;
					case "press": Press(w[1]); break;
					case "wait": Host.Run(F(1)); break;
					case "look": Look(); break;
					default: Console.WriteLine(help); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine(help);
			}
		}
	}

	/// <summary>Button down at the first point, ten frames of moving to the second, then up.</summary>
	static void Drag(float x1, float y1, float x2, float y2)
	{
		Host.Mouse(x1, y1);
		Host.Button(true);
		Host.Frame();
		for (int i = 1; i <= 10; i++)
		{
			// Step i moves i tenths of the way. A drag from (0, 0) to (100, 0) therefore moves 10
			// pixels a frame and ends exactly on the second point.
			Host.Mouse(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10);
			Host.Frame();
		}
		Host.Button(false);
		Host.Frame();
	}

	static void Press(string name)
	{
		GameObject g = GameObject.Find(name);
		// click() ignores the tap while the element or any container above it is disabled. A frame
		// runs either way, so the result shows.
		if (g && g.GetComponent<iGUIElement>() is iGUIElement e)
			e.click();
		else
			Console.WriteLine("no iGUI element named " + name);
		Host.Frame();
	}

	static bool Shown(iGUIElement e)
	{
		// Walks up the parents: one disabled element anywhere on the chain hides e, the same rule
		// that click() applies.
		for (Transform t = e.transform; t; t = t.parent)
			if (t.GetComponent<iGUIElement>() is iGUIElement up && !up.enabled)
				return false;
		return true;
	}

	/// <summary>What a screen would show.</summary>
	static void Look()
	{
		Camera cam = Camera.main;
		Console.WriteLine("level " + Application.loadedLevelName + (cam ? ", camera at " + cam.transform.position : ""));
		foreach (GameObject g in Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.collider || g.renderer))
		{
			string s = g.name + " [" + g.tag + "] at " + g.transform.position;
			// A positive z means the point is in front of the camera. With no camera, a z of -1
			// forces "off screen".
			Vector3 p = cam ? cam.WorldToScreenPoint(g.transform.position) : new Vector3(0, 0, -1);
			s += p.z > 0 ? string.Format(CultureInfo.InvariantCulture, ", screen {0:F0} {1:F0}", p.x, p.y) : ", off screen";
			if (g.renderer)
				s += g.renderer.enabled && g.renderer.sharedMaterial != null ? ", texture " + g.renderer.sharedMaterial.mainTexture.name : ", not drawn";
			if (g.animation)
				s += g.animation.enabled ? ", animation on" : ", animation off";
			Console.WriteLine("  " + s);
		}
		foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh)))
			Console.WriteLine("  text " + t.name + ": " + t.text);
		foreach (iGUIElement e in Object.FindObjectsOfType(typeof(iGUIElement)))
		{
			if (!Shown(e))
				continue;
			string s = "  gui " + e.name;
			if (e is iGUIImage image && image.image != null)
				s += ", image " + image.image.name;
			if (e is iGUILabel label)
				s += ": " + label.label.text;
			Console.WriteLine(s);
		}
	}
}
