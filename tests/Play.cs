using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host as a user does: a fresh start, typed commands, the events they caused.</summary>
static class Play
{
	/// <summary>A fresh start and one more frame, in which the feed's answer is read.</summary>
	public static void Start ()
	{
		Host.Start();
		Engine.Frame();
		Engine.TakeEvents();
	}

	public static string[] Do (params string[] commands)
	{
		foreach (string c in commands) Assert.Equal(string.Empty, Host.Run(c));
		return Engine.TakeEvents().ToArray();
	}

	/// <summary>From a fresh start: the given seat taps, Play, the tutorial, and the match.</summary>
	public static void ToMatch (params string[] seatTaps)
	{
		Start();
		Do(seatTaps);
		Do("tap ButPlay", "tap Page1", "tap Page2", "tap NextBut");
	}

	public static T Find<T> (string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static setup Setup => Find<setup>("setup");
	public static game Game => Find<game>("game");

	public static piece1[] Pieces (int seat)
	{
		return GameObject.FindGameObjectsWithTag("P" + seat).Select(go => go.GetComponent<piece1>()).ToArray();
	}

	public static string Sprite (string name)
	{
		exSprite s = Find<exSprite>(name);
		return s.atlas.names[s.index];
	}

	/// <summary>Puts a piece on a field, as if it had walked there.</summary>
	public static void Place (piece1 p, int field, int road = 0)
	{
		p.pMode = 1;
		p.cField = field;
		p.road = road;
		game.f[field] = int.Parse(p.gameObject.tag.Substring(1));
		p.transform.position = GameObject.FindWithTag(field.ToString()).transform.position;
	}

	/// <summary>A human throw whose result the test chooses while the dice spins.</summary>
	public static string[] Roll (int value)
	{
		Do("tap dice");
		dice.drop = value;
		return Do("wait 1.2");
	}

	public static string Repo (string path)
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Ludo.csproj"))) dir = Path.GetDirectoryName(dir);
		return Path.Combine(dir, path);
	}
}

/// <summary>
/// The feed stand-in (stubs/adserver) serving a folder, with the process's proxy setting pointed at
/// it; with no folder, the setting points at a port where nothing answers.
/// </summary>
sealed class Feed : IDisposable
{
	readonly Process server;
	readonly IWebProxy saved = HttpClient.DefaultProxy;

	public Feed (string folder)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		if (folder != null)
		{
			ProcessStartInfo start = new ProcessStartInfo("python3") { RedirectStandardOutput = true };
			start.ArgumentList.Add(Play.Repo("stubs/adserver/server.py"));
			start.ArgumentList.Add(port.ToString());
			start.ArgumentList.Add(folder);
			server = Process.Start(start);
			server.StandardOutput.ReadLine();
		}
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	/// <summary>A folder holding web_ad/ad.xml with the given text.</summary>
	public static string With (string xml)
	{
		string folder = Path.Combine(Path.GetTempPath(), "feed" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(folder, "web_ad"));
		File.WriteAllText(Path.Combine(folder, "web_ad", "ad.xml"), xml);
		return folder;
	}

	public void Dispose ()
	{
		server?.Kill();
		HttpClient.DefaultProxy = saved;
	}
}
