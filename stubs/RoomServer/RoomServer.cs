// Stand-in for the room server (rooms.example): getversion.php, getid.php, upload.php and download.php in both of the
// scripts' folders, on 127.0.0.1, the rooms kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public static class RoomServer
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		Start(port, args.Length > 1 ? int.Parse(args[1]) : 4);
		Console.WriteLine("Room server on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port, int version)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Dictionary<string, string> rooms = new Dictionary<string, string>();
		int maxid = 0;
		new Thread(() => {
			while(true){
				HttpListenerContext context;
				try{
					context = listener.GetContext();
				}
				catch(HttpListenerException){
					return;
				}
				string path = context.Request.Url.AbsolutePath;
				NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
				string answer = null;
				if(path.StartsWith("/data/roomcreator/") || path.StartsWith("/data/roomcreato/")){
					string file = Path.GetFileName(path);
					if(file == "getversion.php")
						answer = "{\"verzija\": " + version + "}";
					else if(file == "getid.php")
						answer = "{\"maxid\": " + ++maxid + "}";
					else if(file == "upload.php"){
						rooms[form["roomid"]] = Room(form);
						answer = string.Empty;
					}
					else if(file == "download.php")
						answer = rooms.GetValueOrDefault(form["roomid"] ?? string.Empty, "null");
				}
				context.Response.StatusCode = answer == null ? 404 : 200;
				byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "Not found");
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	// A JSON array of one {"objekt","x","y","z","rot","scale"} an object, then {"name","dimx","dimy","dimz","wall","floor"}.
	static string Room(NameValueCollection form)
	{
		string[] objekti = form["objekti"].Split(' '), x = form["cordx"].Split(' '), y = form["cordy"].Split(' '), z = form["cordz"].Split(' ');
		string[] rot = form["rot"].Split(' '), scale = form["scale"].Split(' ');
		List<Dictionary<string, string>> room = new List<Dictionary<string, string>>();
		for(int i = 0; i < objekti.Length; i++){
			room.Add(new Dictionary<string, string> {
				{ "objekt", objekti[i] }, { "x", x[i] }, { "y", y[i] }, { "z", z[i] }, { "rot", rot[i] }, { "scale", scale[i] }
			});
		}
		room.Add(new Dictionary<string, string> {
			{ "name", form["name"] }, { "dimx", form["dimx"] }, { "dimy", form["dimy"] }, { "dimz", form["dimz"] },
			{ "wall", form["wall"] }, { "floor", form["floor"] }
		});
		return JsonSerializer.Serialize(room);
	}
}
