// Stands in for the cross-promotion ad server csCrossShock talks to (its GameStart, GetList, Click and
// RewardCheck pages and its icons): a small HTTP server on 127.0.0.1. The list comes from a file of
// adItem records (AppKey;Name;IconName;Introduce, '#' lines skipped): with no records it answers "no
// ad" (0|1), with no file "stopped" (0|2). Click answers the app's store link; every icon is a blank
// 75x75 PNG; RewardCheck answers no reward, so it credits nothing. Requests are recorded.
// Start: `dotnet run --project stubs/AdServer [port] [list file]` (5080 and its ads.txt by default);
// in-process: AdServer.Start(port, listFile), port 0 takes a free one; Dispose stops it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class AdServer : IDisposable
{
	static readonly byte[] Icon = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAEsAAABLAQAAAAAQNUdHAAAAFElEQVR42mP4DwcMo8xR5iiTSCYAEEbrMczE2LsAAAAASUVORK5CYII=");
	readonly HttpListener listener = new HttpListener();
	public readonly string Url;
	public readonly string ListFile;
	/// Each request as "page fields", e.g. "RewardCheck.aspx UserKey=...&AppKey=...&RewardClear=1".
	public readonly List<string> Requests = new List<string>();

	AdServer(int port, string listFile)
	{
		Url = "http://127.0.0.1:" + port;
		ListFile = listFile;
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public static AdServer Start(int port, string listFile)
	{
		if (port == 0)
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
		}
		return new AdServer(port, listFile);
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		using AdServer server = Start(port, args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "ads.txt"));
		Console.WriteLine("Ad server stand-in on " + server.Url + " (list " + server.ListFile + "); Ctrl+C stops it.");
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string page = c.Request.Url.AbsolutePath;
			string form = new StreamReader(c.Request.InputStream).ReadToEnd();
			lock (Requests) Requests.Add(page.Substring(page.LastIndexOf('/') + 1) + " " + WebUtility.UrlDecode(form));
			Console.WriteLine("[AdServer] " + page + " " + WebUtility.UrlDecode(form));
			byte[] body = page.StartsWith("/Icon/") ? Icon : Answer(page, form) is string a ? Encoding.UTF8.GetBytes(a) : null;
			if (body == null) c.Response.StatusCode = 404;
			else c.Response.OutputStream.Write(body);
			c.Response.Close();
		}
	}

	string Answer(string page, string form)
	{
		switch (page)
		{
			case "/Client/GameStart.aspx":
			case "/Client/GetList.aspx":
				if (!File.Exists(ListFile)) return "0|2";
				string[] ads = File.ReadAllLines(ListFile).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).ToArray();
				return ads.Length == 0 ? "0|1" : "1|" + string.Join("|", ads);
			case "/Client/Click.aspx":
				string key = form.Split('&').Select(WebUtility.UrlDecode).FirstOrDefault(f => f.StartsWith("DestAppKey="));
				return "1|https://play.google.com/store/apps/details?id=" + key?.Substring("DestAppKey=".Length);
			case "/Client/RewardCheck.aspx":
				return "1|0";
		}
		return null;
	}

	public void Dispose()
	{
		listener.Close();
	}
}
