// Stand-in for the game's servers: SaveDataUser.php (user saves, one file per user) and the time check, over HTTP at UnityHost.ServerBase.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

public static class GameServer
{
	static HttpListener listener;

	// Saves live in <UnityHost.DataPath>/server/<escaped userID>.json.
	public static string Folder
	{
		get { return Path.Combine(UnityHost.DataPath, "server"); }
	}

	// Listens on UnityHost.ServerBase (a loopback address); a second call while running does nothing.
	public static void Start()
	{
		if (listener != null)
		{
			return;
		}
		listener = new HttpListener();
		listener.Prefixes.Add(UnityHost.ServerBase.TrimEnd('/') + "/");
		listener.Start();
		HttpListener l = listener;
		Task.Run(async () =>
		{
			try
			{
				while (true)
				{
					Answer(await l.GetContextAsync());
				}
			}
			catch (Exception)
			{
				// Stop closed the listener.
			}
		});
	}

	public static void Stop()
	{
		if (listener != null)
		{
			listener.Close();
			listener = null;
		}
	}

	// "a&b=c" to {a:"", b:"c"}.
	static Dictionary<string, string> Fields(string s)
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		foreach (string part in s.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int i = part.IndexOf('=');
			d[WebUtility.UrlDecode(i < 0 ? part : part.Substring(0, i))] = i < 0 ? "" : WebUtility.UrlDecode(part.Substring(i + 1));
		}
		return d;
	}

	static void Answer(HttpListenerContext c)
	{
		string path = c.Request.Url.AbsolutePath;
		string reply = null;
		if (path.EndsWith("/SaveDataUser.php", StringComparison.Ordinal))
		{
			Dictionary<string, string> f = Fields(c.Request.Url.Query);
			using (StreamReader r = new StreamReader(c.Request.InputStream))
			{
				foreach (KeyValuePair<string, string> kv in Fields(r.ReadToEnd()))
				{
					f[kv.Key] = kv.Value;
				}
			}
			string file = f.ContainsKey("userID") ? Path.Combine(Folder, Uri.EscapeDataString(f["userID"]) + ".json") : null;
			if (file != null && f.ContainsKey("GetUserData"))
			{
				reply = File.Exists(file) ? File.ReadAllText(file) : "0";
			}
			else if (file != null && f.ContainsKey("DataJson") && (f.ContainsKey("CreateUserData") || f.ContainsKey("SetUserData")))
			{
				Directory.CreateDirectory(Folder);
				File.WriteAllText(file, f["DataJson"]);
				reply = "1";
			}
		}
		else if (path == "/check")
		{
			reply = "{\"time_zone\":{\"current_time\":\"" + DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "\"}}";
		}
		if (reply == null)
		{
			c.Response.StatusCode = 404;
			reply = "";
		}
		byte[] b = Encoding.UTF8.GetBytes(reply);
		c.Response.ContentType = "text/plain; charset=utf-8";
		c.Response.OutputStream.Write(b, 0, b.Length);
		c.Response.Close();
	}
}
