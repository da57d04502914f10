using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the host in a PERSISTENT_DATA_PATH of its own; WWW_SERVER points at a loopback port where no
// server listens, unless the test starts the room server there.
public class Game : IDisposable
{
	/// <summary>
	/// Each test gets its own folder, so saved prefs and screenshots never carry over between
	/// tests.
	/// </summary>
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "roomcreator-" + Guid.NewGuid());
	/// <summary>
	/// Captured here so that Dispose can undo UseDecimalComma.
	/// </summary>
	readonly CultureInfo culture = CultureInfo.CurrentCulture;
	HttpListener server;

	public Game()
	{
		Directory.CreateDirectory(folder);
		// These variables are process-wide, which is why the assembly turns off parallel tests.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
		Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + FreePort());
	}

	protected void StartServer(int version = 4)
	{
		int port = FreePort();
		// Stopping the old listener makes its GetContext throw, which ends its thread.
		if(server != null)
			server.Stop();
		server = RoomServer.Start(port, version);
		Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + port);
	}

	static int FreePort()
	{
		// Port 0 lets the OS pick a free port. It is released at once, so a listener can bind it
		// next.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	protected static string Play(string scene, string commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Run prints LoadLevel, OpenURL, Play and show lines to the console. The console is put
		// back even when Run throws.
		Console.SetOut(output);
		try{
			Player.Run(scene, new StringReader(commands));
		}
		finally{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// A room whose objects are the given catalog names, saved as Add saves them.
	protected static void SaveRoom(int room, params string[] objects)
	{
		PlayerPrefs.SetInt(room + "kolikoobj", objects.Length);
		for(int i = 0; i < objects.Length; i++){
			PlayerPrefs.SetInt(room + "object" + i, 1);
			PlayerPrefs.SetString(room + "iobject" + i, objects[i]);
			// Object i lies at x = i + 0.5, so the first is at 0.5 and the second at 1.5.
			PlayerPrefs.SetFloat(room + "xpobject" + i, i + 0.5f);
			PlayerPrefs.SetFloat(room + "scaleobject" + i, 1);
		}
	}

	// A device whose culture writes 0.5 as "0,5", till the test ends.
	protected static void UseDecimalComma()
	{
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		CultureInfo.CurrentCulture = comma;
	}

	public void Dispose()
	{
		CultureInfo.CurrentCulture = culture;
		if(server != null)
			server.Stop();
		Directory.Delete(folder, true);
	}
}
