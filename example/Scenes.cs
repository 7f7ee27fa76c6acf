/*
 * Registers code builders for the "Setup", "helps" and "Ludo" scenes in Engine.Scenes, where
 * Engine.Load finds one by name, runs it and then calls Awake on the objects it made. The builders
 * only create objects and set fields. A handful of helpers make a named object under an optional
 * parent, give it a box collider and layer so a pointer ray can hit it, attach an atlas sprite or
 * a named blank texture, or add an orthographic camera. Ludo places each seat's part of the board
 * by turning seat 1's layout with Turn, so coordinates are written once, for seat 1.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the game's three scenes in code, as the editor's scene files would: only the objects and
/// inspector values that the scripts look up, with blank, named placeholders for art and sound.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must run before the first Engine.Load; Engine.Reset leaves Engine.Scenes alone, and calling
	/// this again only overwrites the same three entries.
	/// </summary>
	public static void Register ()
	{
		Engine.Scenes["Setup"] = Setup;
		Engine.Scenes["helps"] = Helps;
		Engine.Scenes["Ludo"] = Ludo;
	}

	static GameObject Make (string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// Parent first: its setter rewrites localPosition to keep the world pose, so the position
		// set next counts relative to the parent.
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	static void Tappable (GameObject go, Vector3 size, int layer)
	{
		go.AddComponent<BoxCollider>().size = size;
		go.layer = layer;
	}

	static exSprite Sprite (GameObject go, exAtlas atlas, string name)
	{
		exSprite sprite = go.AddComponent<exSprite>();
		sprite.SetSprite(atlas, atlas.GetIndexByName(name));
		return sprite;
	}

	static MeshRenderer Picture (GameObject go, string texture)
	{
		MeshRenderer mr = go.AddComponent<MeshRenderer>();
		mr.material = new Material { mainTexture = new Texture2D { name = texture } };
		return mr;
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	static GameObject Camera (string name, Vector3 position, float size, Transform parent = null)
	{
		GameObject go = Make(name, position, parent);
		go.AddComponent<Camera>().orthographicSize = size;
		return go;
	}

	static void Setup ()
	{
		GameObject camera = Camera("Main Camera", new Vector3(0, 0, -10), 5);
		StartGame start = camera.AddComponent<StartGame>();
		// Engine.Prefab leaves the object out of the scene list, so it is never found, woken or
		// updated itself.
		GameObject setupPrefab = Engine.Prefab("SetupObj");
		setupPrefab.AddComponent<setup>();
		start.StObj = setupPrefab.transform;
		GameObject soundPrefab = Engine.Prefab("SoundObj");
		soundPrefab.AddComponent<AudioSource>();
		soundPrefab.AddComponent<playsound>().menuogg = Clip("menu");
		start.AudioObj = soundPrefab.transform;
		camera.AddComponent<gamead>();

		string[] kinds = { "player", "computer", "off" };
		exAtlas atlas = new exAtlas { name = "menu", names = new string[] {
			"player_down", "player_up", "player_unsel", "computer_down", "computer_up", "computer_unsel",
			"off_down", "off_up", "off_unsel", "play_down", "play_up", "more_down", "more_up",
			"share_down", "share_up", "exit_down", "exit_up" } };
		for (int seat = 1; seat <= 4; seat++)
		{
			GameObject row = Make("Seat" + seat, new Vector3(0, 3.5f - seat * 1.2f, 0));
			CatMan cm = row.AddComponent<CatMan>();
			GameObject[] buttons = new GameObject[3];
			string[] names = { "PlayerBut", "ComputerBut", "OffBut" };
			for (int i = 0; i < 3; i++)
			{
				buttons[i] = Make(names[i] + seat, new Vector3(-3 + 3 * i, 0, 0), row.transform);
				Tappable(buttons[i], new Vector3(2.5f, 1, 0.2f), 10);
				Sprite(buttons[i], atlas, kinds[i] + "_unsel");
				MenuBut bt = buttons[i].AddComponent<MenuBut>();
				bt.pSelCount = seat;
				// Gives PlayerBut 1, ComputerBut 2 and OffBut 0, matching the seat legend that
				// Host.Show prints.
				bt.PButtonType = (i + 1) % 3;
				bt.downName = kinds[i] + "_down";
				bt.upName = kinds[i] + "_up";
				bt.UnselName = kinds[i] + "_unsel";
			}
			cm.PlayBut = buttons[0];
			cm.ComputerBut = buttons[1];
			cm.OffBut = buttons[2];
		}

		string[] menu = { "ButPlay", "MorePlay", "ShareBut", "ExitBut" };
		string[] sprites = { "play", "more", "share", "exit" };
		for (int i = 0; i < 4; i++)
		{
			GameObject but = Make(menu[i], new Vector3(-5.1f + 3.4f * i, -3.5f, 0));
			Tappable(but, new Vector3(3, 1, 0.2f), 10);
			Sprite(but, atlas, sprites[i] + "_up");
			MenuButPlay mb = but.AddComponent<MenuButPlay>();
			mb.downName = sprites[i] + "_down";
			mb.upName = sprites[i] + "_up";
		}

		GameObject web = Make("AdWeb", new Vector3(0, 0, 0));
		web.tag = "adweb";
		string[] bundled = { "bomb_expert", "feed_me", "unblock_car", "tomb_jewels", "all", "light_up", "3d_bowling", "darts_man", "bmx_monkey" };
		web.AddComponent<ManageAd>().LocalTex = Array.ConvertAll(bundled, n => new Texture2D { name = n });
	}

	static void Helps ()
	{
		Camera("Main Camera", new Vector3(0, 0, -10), 5);
		GameObject[] pages = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The pages are stacked at one spot at z 1, behind the hint at 0.5 and NextBut at 0.
			// Each has a collider larger than the camera's 10-unit-high view.
			pages[i] = Make("Page" + (i + 1), new Vector3(0, 0, 1));
			Tappable(pages[i], new Vector3(16, 11, 0.1f), 10);
			Picture(pages[i], "help" + (i + 1));
		}
		GameObject hint = Make("Hint", new Vector3(0, -3.5f, 0.5f));
		Picture(hint, "hint");
		GameObject next = Make("NextBut", new Vector3(5, -3.5f, 0));
		Tappable(next, new Vector3(3, 1, 0.2f), 10);
		next.AddComponent<MeshRenderer>();
		Sprite(next, new exAtlas { name = "help", names = new string[] { "next_down", "next_up" } }, "next_up");
		HelpChess hc = next.AddComponent<HelpChess>();
		hc.BgObj = pages;
		hc.downName = "next_down";
		hc.upName = "next_up";
		hc.ParObj = hint;
	}

	/// <summary>Seat 1's side of the board turned a quarter counter-clockwise, seen from above, per seat after it.</summary>
	static Vector3 Turn (int quarters, float x, float z)
	{
		// Each pass maps (x, z) to (-z, x): Turn(1, 0, -8) gives (8, 0, 0) and Turn(2, 0, -8)
		// gives (0, 0, 8); zero quarters return the point unchanged.
		for (; quarters > 0; quarters--)
		{
			float t = x;
			x = -z;
			z = t;
		}
		return new Vector3(x, 0, z);
	}

	static void Ludo ()
	{
		GameObject gameObj = Make("game", new Vector3(0, 0, 0));
		gameObj.AddComponent<AudioSource>();
		game g = gameObj.AddComponent<game>();
		g.players = new int[5];
		g.p1o = Piece(1);
		g.p2o = Piece(2);
		g.p3o = Piece(3);
		g.p4o = Piece(4);
		g.p1base = Bases(1);
		g.p2base = Bases(2);
		g.p3base = Bases(3);
		g.p4base = Bases(4);
		g.ludoSkin = new GUISkin { name = "ludo" };
		g.pieceSound = Clip("piece");
		g.diceSound = Clip("dice");
		g.winSound = Clip("win");
		g.walkstart = Clip("walkstart");
		g.winother = Clip("eatother");
		g.winfall = Clip("winfall");
		g.clickchess = Clip("clickchess");
		g.menuog = Clip("menu");

		CPU cpu = Make("CPU", new Vector3(0, 0, 0)).AddComponent<CPU>();
		cpu.throwDelay = 1;
		cpu.selectDelay = 1;
		cpu.newPiece = 50;
		cpu.canEat = 80;
		cpu.inHouse = 60;
		cpu.roadValue = 2;

		GameObject diceObj = Make("dice", new Vector3(0, 0.5f, 0));
		Tappable(diceObj, new Vector3(0.8f, 0.8f, 0.8f), 0);
		diceObj.AddComponent<dice>();

		// The pivot stands at the board's centre; its camera looks straight down from 20 units
		// above whatever angle campivot gives it.
		GameObject pivot = Make("CameraPivot", new Vector3(0, 0, 0));
		pivot.transform.localRotation = Quaternion.Euler(350, 0, 0);
		pivot.AddComponent<campivot>().angles = new int[] { 0, 0, 270, 180, 90 };
		pivot.AddComponent<gamead>();
		// The offset is 20 long. The pivot's 350 degrees about x carry it to (0, 20, 0), and 350
		// plus the camera's 100 make 90, which turns forward from +z to -y.
		GameObject camObj = Camera("Cam", new Vector3(0, 19.696f, 3.473f), 9, pivot.transform);
		camObj.transform.localRotation = Quaternion.Euler(100, 0, 0);
		cam c = camObj.AddComponent<cam>();
		c.dist = 10;
		c.transArray = new Transform[5];

		GameObject sel = Make("Selection", new Vector3(0, 0, 0));
		GameObject[] markers = new GameObject[4];
		for (int seat = 1; seat <= 4; seat++)
		{
			// Corners land at (0,0,-8), (8,0,0), (0,0,8) and (-8,0,0) for seats 1 to 4; slot 0 of
			// transArray stays null.
			c.transArray[seat] = Make("Corner" + seat, Turn(seat - 1, 0, -8)).transform;
			markers[seat - 1] = Make("Marker" + seat, Turn(seat - 1, 0, -6.5f));
			Picture(markers[seat - 1], "marker" + seat);
		}
		sel.AddComponent<selection>().ParObjArr = markers;

		// The loop 1-10, 15-24, 29-38, 43-52 runs round the board's edge, one side a seat; each home
		// column runs inward from the field before it.
		for (int side = 0; side < 4; side++)
		{
			for (int j = 0; j < 10; j++)
				Make("Field" + (14 * side + 1 + j), Turn(side, -4.5f + j, -5.5f)).tag = (14 * side + 1 + j).ToString();
			for (int m = 0; m < 4; m++)
				Make("Field" + (14 * side + 11 + m), Turn(side, 3.5f - 0.75f * m, -3.5f + 0.75f * m)).tag = (14 * side + 11 + m).ToString();
		}

		GameObject banner = Make("AdBanner", new Vector3(0, -8.2f, 5), camObj.transform);
		// Parenting kept the banner's world rotation as identity by storing a local rotation that
		// undoes the camera's. Resetting it makes the banner turn with the camera.
		banner.transform.localRotation = Quaternion.identity;
		Tappable(banner, new Vector3(8, 1.2f, 0.2f), 10);
		Picture(banner, "banner");
		Sprite(banner, new exAtlas { name = "banner", names = new string[] { "banner" } }, "banner");
		banner.AddComponent<AdClick>();
	}

	/// <summary>Names of the seat's base slots at 1..4, each a placeholder in the seat's side of the board.</summary>
	static string[] Bases (int seat)
	{
		string[] names = new string[5];
		for (int i = 1; i <= 4; i++)
		{
			names[i] = "P" + seat + "Base" + i;
			// Seat 1's slots form a square: 1 at (-0.7, -3.8), 2 at (0.7, -3.8), and 3 and 4 at z
			// -2.8; slot 0 of the array stays null.
			Make(names[i], Turn(seat - 1, i % 2 == 1 ? -0.7f : 0.7f, i <= 2 ? -3.8f : -2.8f));
		}
		return names;
	}

	/// <summary>Seat p's piece: starts at 14p - 13, skips the other seats' home columns, ends in its own.</summary>
	static GameObject Piece (int p)
	{
		GameObject go = Engine.Prefab("Piece" + p);
		go.tag = "P" + p;
		Tappable(go, new Vector3(0.6f, 0.6f, 0.6f), 0);
		go.GetComponent<BoxCollider>().center = new Vector3(0, 0.3f, 0);
		piece1 pc = go.AddComponent<piece1>();
		pc.moveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		pc.sField = 14 * p - 13;
		// Adding 56 keeps seat 1 from going negative. p 1 gives 53 (fields 53..56), p 2 gives 11,
		// p 3 gives 25 and p 4 gives 39, while sField runs 1, 15, 29, 43.
		int home = (14 * p - 17 + 56) % 56;
		pc.homeFields = new int[] { home, home + 1, home + 2, home + 3 };
		pc.fieldLimit = home + 3;
		pc.skipFields = new int[3];
		for (int q = 1, i = 0; q <= 4; q++)
			if (q != p) pc.skipFields[i++] = (14 * q - 17 + 56) % 56;
		pc.roadLimit = 30;
		return go;
	}
}
