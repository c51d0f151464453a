// Stand-in for the game's ad site: a plain static file server over a folder (bbs.json and
// Images/), on a free port of 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class AdSite
{
	readonly HttpListener _listener = new HttpListener();
	readonly string _folder;
	public string Root { get; private set; }

	/// <summary>Serves the folder until the process ends or Stop is called; Root is the site's address.</summary>
	public static AdSite Start(string folder)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var site = new AdSite(Path.GetFullPath(folder), "http://127.0.0.1:" + port);
		site._listener.Prefixes.Add(site.Root + "/");
		site._listener.Start();
		new Thread(site.Serve) { IsBackground = true }.Start();
		return site;
	}

	AdSite(string folder, string root) { _folder = folder; Root = root; }

	public void Stop() { _listener.Close(); }

	void Serve()
	{
		while (_listener.IsListening) {
			HttpListenerContext ctx;
			try { ctx = _listener.GetContext(); } catch (Exception) { return; }
			string path = Path.GetFullPath(Path.Combine(_folder, Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/')));
			if (path.StartsWith(_folder + Path.DirectorySeparatorChar) && File.Exists(path)) {
				byte[] bytes = File.ReadAllBytes(path);
				ctx.Response.ContentLength64 = bytes.Length;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			} else
				ctx.Response.StatusCode = 404;
			ctx.Response.Close();
		}
	}
}
