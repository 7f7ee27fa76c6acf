using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part for a console: typed commands become taps and frames, and `show` prints
/// the screen as text.
/// </summary>
public static class Host
{
	/// <summary>A fresh start of the program: the scenes registered and "Setup" loaded.</summary>
	public static void Start ()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Load("Setup");
		Engine.Frame();
	}

	/// <summary>Runs one command line; returns what it prints.</summary>
	public static string Run (string line)
	{
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return string.Empty;
		float x, y;
		int k = 1;
		switch (words[0])
		{
			case "tap":
				if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
					&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				{
					TapAt(x, y);
					return string.Empty;
				}
				if (words.Length < 2 || (words.Length == 3 && !int.TryParse(words[2], out k))) break;
				Vector3? point = PointOf(words[1], k);
				if (point == null) return "nothing named " + words[1] + (k > 1 ? " " + k : "") + " on screen\n";
				TapAt(point.Value.x, point.Value.y);
				return string.Empty;
			case "wait":
				if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
				{
					Wait(x);
					return string.Empty;
				}
				break;
			case "show":
				return Show();
		}
		return "commands: tap NAME [K] | tap X Y | wait SECONDS | show\n";
	}

	/// <summary>One frame over the point, then a press, then a release; then the finger is lifted.</summary>
	public static void TapAt (float x, float y)
	{
		Engine.Pointer = new Vector3(x, y, 0);
		Engine.Frame();
		Engine.Frame(down: true);
		Engine.Frame(up: true);
		Engine.Pointer = Engine.Away;
		Engine.Frame();
	}

	public static void Wait (float seconds)
	{
		for (float t = 0; t < seconds && !Engine.QuitRequested; t += Engine.Step) Engine.Frame();
	}

	/// <summary>The screen point of the K-th active object named or tagged name, else of the IMGUI button of that style.</summary>
	public static Vector3? PointOf (string name, int k)
	{
		foreach (GameObject go in Engine.Active())
			if ((go.name == name || go.tag == name) && --k == 0) return ScreenPoint(go);
		foreach (KeyValuePair<string, Rect> b in Engine.GuiButtons)
			if (b.Key == name && --k == 0) return Centre(b.Value);
		return null;
	}

	/// <summary>An IMGUI rect's centre as a screen point, from the bottom left.</summary>
	static Vector3 Centre (Rect r)
	{
		return new Vector3(r.x + r.width / 2, Screen.height - (r.y + r.height / 2), 0);
	}

	static Vector3 ScreenPoint (GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		Vector3 world = go.transform.position + (box == null ? new Vector3() : go.transform.rotation * box.center);
		return Engine.FirstCamera().WorldToScreenPoint(world);
	}

	/// <summary>The scene, what shows on it and where, the IMGUI buttons, and the game's state.</summary>
	public static string Show ()
	{
		StringBuilder s = new StringBuilder("scene " + Engine.Scene + "\n");
		foreach (GameObject go in Engine.Active())
		{
			exSprite sprite = go.GetComponent<exSprite>();
			Renderer r = go.GetComponent<Renderer>();
			piece1 piece = go.GetComponent<piece1>();
			if (sprite == null && r == null && go.GetComponent<BoxCollider>() == null) continue;
			Vector3 p = ScreenPoint(go);
			s.AppendFormat(CultureInfo.InvariantCulture, "  {0} at {1:0},{2:0}", go.name, p.x, p.y);
			if (sprite != null && sprite.index >= 0) s.Append(" sprite " + sprite.atlas.names[sprite.index]);
			if (sprite != null && sprite.scale.x != 1) s.AppendFormat(CultureInfo.InvariantCulture, " scale {0:0.0#}", sprite.scale.x);
			if (r != null && r.material != null && r.material.mainTexture != null) s.Append(" texture " + r.material.mainTexture.name);
			if (r != null && !r.enabled) s.Append(" hidden");
			if (piece != null) s.AppendFormat(" {0} field {1} mode {2}", go.tag, piece.cField, piece.pMode);
			s.Append("\n");
		}
		foreach (KeyValuePair<string, Rect> b in Engine.GuiButtons)
		{
			Vector3 c = Centre(b.Value);
			s.AppendFormat(CultureInfo.InvariantCulture, "  button {0} at {1:0},{2:0}\n", b.Key, c.x, c.y);
		}
		GameObject setupObj = GameObject.Find("setup");
		if (Engine.Scene == "Setup" && setupObj != null)
		{
			setup sp = setupObj.GetComponent<setup>();
			s.AppendFormat("seats {0} {1} {2} {3} (1 human, 2 computer, 0 off)\n", sp.p1set, sp.p2set, sp.p3set, sp.p4set);
		}
		if (Engine.Scene == "Ludo")
			s.AppendFormat("turn {0} mode {1} dice {2} throws {3} winner {4}\n", game.turn, (Mode)game.gameMode, game.diceNo, game.throwNo, game.winner);
		return s.ToString();
	}
}
