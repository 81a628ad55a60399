// Stand-in for the game's promo server (http://promo-server.example/), which can't be had here: an
// HttpListener on a free port of this machine, answering from the files in data/. A page asked
// with ?gameId=N is answered from the file of that page and game (GetGameData-1.xml), any other
// path from the file of that name; 404 where there is no file. Point the HTTP proxy at its port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class PromoServer {
	/// <summary>
	/// Starts answering in the background and returns the port.
	/// </summary>
	public static int Start () {
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint) probe.LocalEndpoint).Port;
		probe.Stop ();
		HttpListener listener = new HttpListener ();
		listener.Prefixes.Add ("http://*:" + port + "/");
		listener.Start ();
		new Thread (() => {
			while (true) {
				Answer (listener.GetContext ());
			}
		}) { IsBackground = true }.Start ();
		return port;
	}

	static void Answer (HttpListenerContext context) {
		string name = Path.GetFileName (context.Request.Url.AbsolutePath);
		string gameId = context.Request.QueryString ["gameId"];
		if (gameId != null) {
			name = Path.GetFileNameWithoutExtension (name) + "-" + gameId + ".xml";
		}
		string file = Path.Combine (AppContext.BaseDirectory, "stubs", "promo-server", "data", name);
		if (File.Exists (file)) {
			context.Response.OutputStream.Write (File.ReadAllBytes (file));
		} else {
			context.Response.StatusCode = 404;
		}
		context.Response.Close ();
	}
}
