using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// TCP client of the game server. One message a line: the method name, a space, the JSON text;
/// each reply carries the method it answers. The server's host and port come from the settings
/// file Resources/ServerSetting ({"host":..., "port":...}), except where s_Host or s_Port is set
/// first. The socket is served on a thread of its own; every event is queued there and raised
/// from Update, on the frame loop.
/// </summary>
public class CSSocketClient : MonoBehaviour {

	public enum CSSocketErrorCode {
		NETWORK_NOT_AVAILABLE,
		CONNECTED_REFUSED,
		SOCKET_BROKEN,
		OTHER_ERROR,
	}

	public event Action OnConnected;
	public event Action<CSSocketErrorCode, string> OnError;
	public event Action<string, object> OnReceiveData;

	public static string s_Host;
	public static int s_Port;

	protected static CSSocketClient s_Instance;

	protected TcpClient m_Client;
	protected bool m_Connected = false;
	protected Queue<Action> m_Events = new Queue<Action>();

	/// <summary>
	/// Made on first use, on an object of its own.
	/// </summary>
	public static CSSocketClient Instance {
		get {
			if (s_Instance == null) {
				s_Instance = new GameObject("CSSocketClient").AddComponent<CSSocketClient>();
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// Starts a connection attempt unless one is open or under way; OnConnected or OnError tells
	/// how it went.
	/// </summary>
	public void Connect() {
		if (m_Client != null) {
			return;
		}
		LoadSetting();
		TcpClient client = new TcpClient();
		m_Client = client;
		string host = s_Host;
		int port = s_Port;
		Thread thread = new Thread(delegate() { Run(client, host, port); });
		thread.IsBackground = true;
		thread.Start();
	}

	public bool Connected() {
		return m_Connected;
	}

	/// <summary>
	/// Sends one message; nothing is sent while not connected.
	/// </summary>
	public void SendData(string methodName, string json) {
		if (!m_Connected) {
			return;
		}
		Debug.Log("send:" + methodName + " " + json);
		try {
			byte[] bytes = Encoding.UTF8.GetBytes(methodName + " " + json + "\n");
			m_Client.GetStream().Write(bytes, 0, bytes.Length);
		}
		catch (Exception e) {
			Fail(m_Client, CSSocketErrorCode.SOCKET_BROKEN, e.Message);
		}
	}

	void Update() {
		while (true) {
			Action raise;
			lock (m_Events) {
				if (m_Events.Count == 0) {
					break;
				}
				raise = m_Events.Dequeue();
			}
			raise();
		}
	}

	void OnDestroy() {
		Close();
	}

	static void LoadSetting() {
		if (s_Host != null && s_Port != 0) {
			return;
		}
		TextAsset setting = Resources.Load("ServerSetting", typeof(TextAsset)) as TextAsset;
		Hashtable table = (Hashtable)MiniJSON.jsonDecode(setting.text);
		if (s_Host == null) {
			s_Host = table["host"].ToString();
		}
		if (s_Port == 0) {
			s_Port = int.Parse(table["port"].ToString());
		}
	}

	/// <summary>
	/// The socket thread: connects, then queues every line read until the connection ends.
	/// </summary>
	void Run(TcpClient client, string host, int port) {
		try {
			client.Connect(host, port);
		}
		catch (SocketException e) {
			Post(delegate() { Fail(client, ErrorCode(e.SocketErrorCode), e.Message); });
			return;
		}
		catch (Exception e) {
			Post(delegate() { Fail(client, CSSocketErrorCode.OTHER_ERROR, e.Message); });
			return;
		}
		Post(delegate() { Opened(client); });
		string reason = "connection closed by the server";
		try {
			StreamReader reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
			string line;
			while ((line = reader.ReadLine()) != null) {
				string message = line;
				Post(delegate() { Received(client, message); });
			}
		}
		catch (Exception e) {
			reason = e.Message;
		}
		Post(delegate() { Fail(client, CSSocketErrorCode.SOCKET_BROKEN, reason); });
	}

	static CSSocketErrorCode ErrorCode(SocketError error) {
		switch (error) {
			case SocketError.ConnectionRefused:
				return CSSocketErrorCode.CONNECTED_REFUSED;
			case SocketError.NetworkDown:
			case SocketError.NetworkUnreachable:
			case SocketError.HostDown:
			case SocketError.HostUnreachable:
			case SocketError.HostNotFound:
			case SocketError.TryAgain:
			case SocketError.TimedOut:
				return CSSocketErrorCode.NETWORK_NOT_AVAILABLE;
		}
		return CSSocketErrorCode.OTHER_ERROR;
	}

	void Post(Action raise) {
		lock (m_Events) {
			m_Events.Enqueue(raise);
		}
	}

	// The handlers below run on the frame loop. A client that is no longer m_Client was closed
	// here, so what its thread reports is dropped.

	void Opened(TcpClient client) {
		if (client != m_Client) {
			return;
		}
		m_Connected = true;
		if (OnConnected != null) {
			OnConnected();
		}
	}

	void Received(TcpClient client, string line) {
		if (client != m_Client) {
			return;
		}
		Debug.Log("receive:" + line);
		int space = line.IndexOf(' ');
		string methodName = space < 0 ? line : line.Substring(0, space);
		object data = space < 0 ? new Hashtable() : MiniJSON.jsonDecode(line.Substring(space + 1));
		if (OnReceiveData != null) {
			OnReceiveData(methodName, data);
		}
	}

	void Fail(TcpClient client, CSSocketErrorCode code, string message) {
		if (client != m_Client) {
			return;
		}
		Close();
		if (OnError != null) {
			OnError(code, message);
		}
	}

	void Close() {
		if (m_Client != null) {
			m_Client.Close();
		}
		m_Client = null;
		m_Connected = false;
	}
}
