/*
 * Calls the listeners' handlers directly with hand-built events and compares the exact console
 * text they print. Console.Out is swapped around each batch of calls. Events with differing client
 * and server socket types show which side's type each listener checks.
 */
using System;
using System.IO;
using Xunit;

// The listeners and the server stand-in print to the process-wide Console.Out.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ListenerTests
{
	/// <summary>
	/// Inside this class, String and Bytes in expressions mean these enum values.
	/// </summary>
	const ORTCPSocketType String = ORTCPSocketType.String, Bytes = ORTCPSocketType.Bytes;
	// The packet holds five bytes but reports three: the length printed is bytesCount.
	const string PacketLine = "Bytes Received (Length = 3): System.Byte[]\n";

	/// <summary>
	/// The two sides get their socket types separately. Id, message and packet are fixed, so text
	/// lines show "[2] hello", "hello" or 2.
	/// </summary>
	static ORTCPEventParams Event(ORTCPSocketType client, ORTCPSocketType server)
	{
		return new ORTCPEventParams
		{
			client = new ORTCPClient { socketType = client },
			server = new ORTCPServer { socketType = server, gameObject = new UnityEngine.GameObject { name = "Server" } },
			clientID = 2,
			message = "hello",
			packet = new ORSocketPacket { bytes = new byte[5], bytesCount = 3 }
		};
	}

	/// <summary>
	/// Text has both sides String, and Packet has both sides Bytes.
	/// </summary>
	static readonly ORTCPEventParams Text = Event(String, String), Packet = Event(Bytes, Bytes);

	/// <summary>
	/// Only what the calls printed is returned, because a fresh StringWriter replaces Console.Out
	/// while they run.
	/// </summary>
	static string Printed(Action handlers)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		handlers();
		Console.SetOut(console);
		return output.ToString();
	}

	[Fact]
	public void ClientListenerLogsConnectionsAndData()
	{
		var listener = new JClientListener();
		// Lines come in call order. The four Text calls print "[2] hello" through ToString, and
		// the Packet call prints PacketLine.
		Assert.Equal("Client connected: [2] hello\nClient disconnected: [2] hello\nClient connection refused: [2] hello\nData received: [2] hello\n" + PacketLine, Printed(() =>
		{
			listener.OnClientConnect(Text);
			listener.OnClientDisconnect(Text);
			listener.OnClientConnectionRefused(Text);
			listener.OnDataReceived(Text);
			listener.OnDataReceived(Packet);
		}));
	}

	[Fact]
	public void ServerListenerLogsByGameObjectAndData()
	{
		var listener = new JServerListener();
		// JServerListener names the server by its GameObject, "Server", and prints the message
		// alone for data.
		Assert.Equal("Server connected: Server\nServer disconnected: Server\nData Received: hello\n", Printed(() =>
		{
			listener.OnServerConnect(Text);
			listener.OnServerDisconnect(Text);
			listener.OnDataReceived(Text);
		}));
	}

	[Fact]
	public void MultiServerListenerLogsByClientId()
	{
		var listener = new JMultiServerListener();
		// JMultiServerListener prints the clientID, 2, where JServerListener prints the
		// GameObject's name.
		Assert.Equal("Server connected: 2\nServer disconnected: 2\nData Received: 2 -> hello\n", Printed(() =>
		{
			listener.OnServerConnect(Text);
			listener.OnServerDisconnect(Text);
			listener.OnDataReceived(Text);
		}));
	}

	[Fact]
	public void SocketTypeBranches()
	{
		// JServerListener follows the server's socket type, JMultiServerListener the client's, taking
		// any type but String as bytes; JClientListener logs no other type.
		Assert.Equal(PacketLine + "Data Received: hello\n" + PacketLine, Printed(() =>
		{
			// The server side is Bytes here, so this prints PacketLine. The next call has the
			// server side String and prints the message. The client type 2 sends the multi-server
			// listener to PacketLine, while the client listener prints nothing.
			new JServerListener().OnDataReceived(Event(String, Bytes));
			new JServerListener().OnDataReceived(Event(Bytes, String));
			new JMultiServerListener().OnDataReceived(Event((ORTCPSocketType) 2, String));
			new JClientListener().OnDataReceived(Event((ORTCPSocketType) 2, String));
		}));
	}
}
