// Stand-in for the game's ranking server (the five Makura_*.php addresses WebApi posts to); plain, in memory.
// The game reaches it through http_proxy, so request lines carry absolute URIs; requests are routed by file name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class Program
{
	class Player
	{
		public int Id;
		public string Name = "";
		public int Chara;
		public int HighScore;
		public int MaxKill;
	}

	// Rows in the lists, as RankingUI shows them.
	const int ListSize = 30;
	const string Version = "1";

	static readonly List<Player> players = new List<Player>();
	static readonly object gate = new object();

	public static void Main(string[] args)
	{
		string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("RANKING_PORT");
		int port = string.IsNullOrEmpty(portText) ? 8765 : int.Parse(portText);
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("ranking server listening on 127.0.0.1:" + port);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			Task.Run(() => Serve(client));
		}
	}

	static void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			try
			{
				var data = new List<byte>();
				var buffer = new byte[4096];
				int headEnd = -1;
				while (headEnd < 0)
				{
					int n = stream.Read(buffer, 0, buffer.Length);
					if (n <= 0) return;
					data.AddRange(buffer.Take(n));
					headEnd = IndexOfBlankLine(data);
				}
				string[] lines = Encoding.Latin1.GetString(data.GetRange(0, headEnd).ToArray()).Split("\r\n");
				string[] requestLine = lines[0].Split(' ');
				var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				foreach (string line in lines.Skip(1))
				{
					int colon = line.IndexOf(':');
					if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
				}
				int length = headers.TryGetValue("Content-Length", out string lengthText) ? int.Parse(lengthText) : 0;
				int bodyStart = headEnd + 4;
				while (data.Count - bodyStart < length)
				{
					int n = stream.Read(buffer, 0, buffer.Length);
					if (n <= 0) break;
					data.AddRange(buffer.Take(n));
				}
				string body = Encoding.UTF8.GetString(data.Skip(bodyStart).Take(length).ToArray());

				int status = 200;
				string answer;
				if (!headers.TryGetValue("Authorization", out string auth) || !auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
				{
					status = 401;
					answer = "missing Basic authorization";
				}
				else
				{
					answer = Handle(FileName(requestLine.Length > 1 ? requestLine[1] : ""), ParseForm(body));
					if (answer == null)
					{
						status = 404;
						answer = "not found";
					}
				}
				Console.WriteLine(requestLine[0] + " " + (requestLine.Length > 1 ? requestLine[1] : "") + " -> " + status + " " + answer);
				Reply(stream, status, answer);
			}
			catch (Exception ex)
			{
				Console.WriteLine("error: " + ex.Message);
			}
		}
	}

	static int IndexOfBlankLine(List<byte> data)
	{
		for (int i = 0; i + 3 < data.Count; i++)
		{
			if (data[i] == '\r' && data[i + 1] == '\n' && data[i + 2] == '\r' && data[i + 3] == '\n') return i;
		}
		return -1;
	}

	// "http://host/a/b/Makura_x.php?q" or "/a/b/Makura_x.php" -> "Makura_x.php"
	static string FileName(string target)
	{
		int query = target.IndexOf('?');
		if (query >= 0) target = target.Substring(0, query);
		return target.Substring(target.LastIndexOf('/') + 1);
	}

	static Dictionary<string, string> ParseForm(string body)
	{
		var form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq <= 0) continue;
			form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return form;
	}

	static void Reply(NetworkStream stream, int status, string answer)
	{
		byte[] content = Encoding.UTF8.GetBytes(answer);
		string reason = status == 200 ? "OK" : status == 401 ? "Unauthorized" : "Not Found";
		string head = "HTTP/1.1 " + status + " " + reason + "\r\n"
			+ "Content-Type: " + (answer.StartsWith("[") ? "application/json" : "text/plain") + "; charset=utf-8\r\n"
			+ (status == 401 ? "WWW-Authenticate: Basic realm=\"ranking\"\r\n" : "")
			+ "Content-Length: " + content.Length + "\r\n"
			+ "Connection: close\r\n\r\n";
		byte[] headBytes = Encoding.ASCII.GetBytes(head);
		stream.Write(headBytes, 0, headBytes.Length);
		stream.Write(content, 0, content.Length);
	}

	static string Handle(string file, Dictionary<string, string> form)
	{
		lock (gate)
		{
			switch (file)
			{
			case "Makura_idCreate.php":
				{
					var player = new Player { Id = players.Count + 1 };
					Fill(player, form);
					players.Add(player);
					return player.Id.ToString();
				}
			case "Makura_postRanking.php":
				{
					Player player = Find(form, "Id");
					if (player == null) return "-1";
					Fill(player, form);
					return Rank(player).ToString();
				}
			case "Makura_getRanking.php":
				return ToJson(Ordered(Find(form, "id")).Take(ListSize));
			case "Makura_getRankingMy.php":
				{
					Player me = Find(form, "id");
					if (me == null) return "[]";
					List<Player> ordered = Ordered(me);
					int start = Math.Max(0, Math.Min(ordered.IndexOf(me) - ListSize / 2, ordered.Count - ListSize));
					return ToJson(ordered.Skip(start).Take(ListSize));
				}
			case "Makura_VarSend.php":
				return Version;
			default:
				return null;
			}
		}
	}

	static Player Find(Dictionary<string, string> form, string key)
	{
		if (!form.TryGetValue(key, out string text) || !int.TryParse(text, out int id)) return null;
		return players.FirstOrDefault(p => p.Id == id);
	}

	static void Fill(Player player, Dictionary<string, string> form)
	{
		if (form.TryGetValue("Name", out string name)) player.Name = name;
		if (form.TryGetValue("Chara", out string chara) && int.TryParse(chara, out int c)) player.Chara = c;
		if (form.TryGetValue("HighScore", out string high) && int.TryParse(high, out int h)) player.HighScore = h;
		if (form.TryGetValue("MaxKill", out string kill) && int.TryParse(kill, out int k)) player.MaxKill = k;
	}

	// The ranking screen lists MaxKill, so ranks go by MaxKill, highest first; 1 = best, equal counts share a rank.
	static int Rank(Player player)
	{
		return 1 + players.Count(p => p.MaxKill > player.MaxKill);
	}

	// Best first; among equal counts the asking player comes first (so the client's row numbers meet its own rank),
	// then earlier ids.
	static List<Player> Ordered(Player me)
	{
		return players.OrderByDescending(p => p.MaxKill).ThenBy(p => p == me ? 0 : 1).ThenBy(p => p.Id).ToList();
	}

	static string ToJson(IEnumerable<Player> list)
	{
		var rows = list.Select(p => "{\"Id\":" + Quote(p.Id.ToString()) + ",\"Name\":" + Quote(p.Name)
			+ ",\"Chara\":" + Quote(p.Chara.ToString()) + ",\"HighScore\":" + Quote(p.HighScore.ToString())
			+ ",\"MaxKill\":" + Quote(p.MaxKill.ToString()) + "}");
		return "[" + string.Join(",", rows) + "]";
	}

	static string Quote(string text)
	{
		return System.Text.Json.JsonSerializer.Serialize(text);
	}
}
