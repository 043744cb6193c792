// Stand-in for the game's server (the remote service behind CSSocketClient). It listens on
// 127.0.0.1 and speaks the client's protocol: one message a line, the method name, a space, then
// the JSON text; each reply carries the method it answers. It keeps each player's fields (by the
// uid of the login on that connection) from `update`, answers `login` with them (and cul, the coupon
// address it was started with), `getAN` with the announcement it was started with, and `getRank`,
// `getTKRank`, `getFS` from the scores (sc01, sc02, ... keys, one per track) it holds. The players
// with a social id (fid field) are everyone's "friends": there is no social graph here. Nothing is
// kept past the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer
{
	readonly int m_AnnounceCount;
	readonly string m_AnnounceUrl;
	readonly string m_CouponUrl;
	readonly Dictionary<string, JsonObject> m_Players = new Dictionary<string, JsonObject>();
	readonly List<TcpClient> m_Clients = new List<TcpClient>();
	TcpListener m_Listener;

	public int Port { get; private set; }

	public GameServer(int port, int announceCount = 0, string announceUrl = null, string couponUrl = null)
	{
		Port = port;
		m_AnnounceCount = announceCount;
		m_AnnounceUrl = announceUrl;
		m_CouponUrl = couponUrl;
	}

	/// <summary>Starts listening (port 0 picks a free one, see Port) and returns this.</summary>
	public GameServer Start()
	{
		m_Listener = new TcpListener(IPAddress.Loopback, Port);
		m_Listener.Start();
		Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
		new Thread(Accept) { IsBackground = true }.Start();
		return this;
	}

	/// <summary>Stops listening and drops every connection (the clients see their socket break).</summary>
	public void Stop()
	{
		m_Listener.Stop();
		lock (m_Clients)
		{
			foreach (TcpClient client in m_Clients)
				client.Close();
			m_Clients.Clear();
		}
	}

	void Accept()
	{
		try
		{
			while (true)
			{
				TcpClient client = m_Listener.AcceptTcpClient();
				lock (m_Clients)
					m_Clients.Add(client);
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}
		catch (Exception)
		{
			// The listener was stopped.
		}
	}

	void Serve(TcpClient client)
	{
		string uid = null;
		try
		{
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
			StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				int space = line.IndexOf(' ');
				string method = space < 0 ? line.Trim() : line.Substring(0, space);
				string json = space < 0 ? "{}" : line.Substring(space + 1);
				if (method.Length == 0)
					continue;
				Console.WriteLine("server < " + line);
				JsonObject request = JsonNode.Parse(json) as JsonObject ?? new JsonObject();
				JsonObject reply = Answer(method, request, ref uid);
				string text = method + " " + reply.ToJsonString();
				Console.WriteLine("server > " + text);
				writer.WriteLine(text);
			}
		}
		catch (Exception)
		{
			// The connection broke or was dropped by Stop.
		}
		finally
		{
			lock (m_Clients)
				m_Clients.Remove(client);
			client.Close();
		}
	}

	/// <summary>The reply to one request; uid is the player logged in on this connection.</summary>
	JsonObject Answer(string method, JsonObject request, ref string uid)
	{
		lock (m_Players)
		{
			switch (method)
			{
			case "login":
				{
					uid = Text(request["uid"]);
					bool isNew = !m_Players.ContainsKey(uid);
					if (isNew)
						m_Players[uid] = new JsonObject();
					JsonObject reply = (JsonObject)m_Players[uid].DeepClone();
					reply["ret"] = isNew ? 0 : 1;
					if (m_CouponUrl != null)
						reply["cul"] = m_CouponUrl;
					return reply;
				}
			case "update":
				{
					if (uid == null)
						return Ret(-1);
					JsonObject fields = m_Players[uid];
					foreach (KeyValuePair<string, JsonNode> pair in request)
						fields[pair.Key] = pair.Value?.DeepClone();
					return Ret(0);
				}
			case "getAN":
				{
					JsonObject reply = Ret(0);
					reply["cnt"] = m_AnnounceCount;
					if (m_AnnounceUrl != null)
						reply["url"] = m_AnnounceUrl;
					return reply;
				}
			case "getRank":
				{
					if (!SignedIn(request))
						return Ret(-1);
					string fid = Text(request["fid"]);
					JsonObject reply = Ret(0);
					for (int track = 0; track < TrackCount(); track++)
						reply[string.Format("rnk{0:00}", track + 1)] = Rank(track, fid);
					return reply;
				}
			case "getTKRank":
				{
					if (!SignedIn(request))
						return Ret(-1);
					int track = (int)Number(request["tk"]);
					JsonObject reply = Ret(0);
					reply["tk"] = track;
					reply["rnk"] = Rank(track, Text(request["fid"]));
					reply["sc"] = TrackScores(track);
					return reply;
				}
			case "getFS":
				{
					if (!SignedIn(request))
						return Ret(-1);
					JsonArray all = new JsonArray();
					for (int track = 0; track < TrackCount(); track++)
						all.Add(TrackScores(track));
					JsonObject reply = Ret(0);
					reply["sc"] = all;
					return reply;
				}
			default:
				return Ret(-1);
			}
		}
	}

	static JsonObject Ret(int ret)
	{
		return new JsonObject { ["ret"] = ret };
	}

	/// <summary>A rank request needs the social id and an access token (not checked further here).</summary>
	static bool SignedIn(JsonObject request)
	{
		return Text(request["fid"]).Length > 0 && Text(request["actk"]).Length > 0;
	}

	static string ScoreKey(int track)
	{
		return string.Format("sc{0:00}", track + 1);
	}

	/// <summary>Tracks are the sc keys held, up to the highest.</summary>
	int TrackCount()
	{
		int count = 0;
		foreach (JsonObject fields in m_Players.Values)
			foreach (KeyValuePair<string, JsonNode> pair in fields)
			{
				int n;
				if (pair.Key.Length == 4 && pair.Key.StartsWith("sc") && int.TryParse(pair.Key.Substring(2), out n))
					count = Math.Max(count, n);
			}
		return count;
	}

	/// <summary>The players with a social id holding a score on the track, best first.</summary>
	List<KeyValuePair<string, JsonNode>> Scores(int track)
	{
		return m_Players.Values
			.Where(fields => Text(fields["fid"]).Length > 0 && fields[ScoreKey(track)] != null)
			.Select(fields => new KeyValuePair<string, JsonNode>(Text(fields["fid"]), fields[ScoreKey(track)]))
			.OrderByDescending(pair => Number(pair.Value))
			.ToList();
	}

	JsonArray TrackScores(int track)
	{
		JsonArray list = new JsonArray();
		foreach (KeyValuePair<string, JsonNode> pair in Scores(track))
			list.Add(new JsonObject { ["fid"] = pair.Key, ["sc"] = pair.Value.DeepClone() });
		return list;
	}

	/// <summary>1 + the number of other players with a better score than this social id's.</summary>
	int Rank(int track, string fid)
	{
		List<KeyValuePair<string, JsonNode>> scores = Scores(track);
		double mine = 0;
		foreach (KeyValuePair<string, JsonNode> pair in scores)
			if (pair.Key == fid)
				mine = Number(pair.Value);
		return 1 + scores.Count(pair => pair.Key != fid && Number(pair.Value) > mine);
	}

	static string Text(JsonNode node)
	{
		if (node == null)
			return "";
		JsonValue value = node as JsonValue;
		string text;
		if (value != null && value.TryGetValue(out text))
			return text;
		return node.ToJsonString();
	}

	static double Number(JsonNode node)
	{
		double number;
		double.TryParse(Text(node), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
		return number;
	}
}
