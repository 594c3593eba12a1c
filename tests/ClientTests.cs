using CustomServer;
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class ClientTests : IDisposable
{
	/// <summary>
	/// Port 0 lets the system pick a free port. LocalEndpoint then reports the real one, and
	/// Connected hands it to the client.
	/// </summary>
	readonly TcpListener server = PhotonServer.Server.Start(0);
	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter();

	public ClientTests()
	{
		Console.SetOut(printed);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		server.Stop();
	}

	Client Connected()
	{
		Environment.SetEnvironmentVariable("CUSTOM_SERVER_ADDRESS", server.LocalEndpoint.ToString());
		var client = new Client("player7");
		client.Connect();
		ServiceUntil(client, () => client.IsConnected);
		return client;
	}

	static void ServiceUntil(Client client, Func<bool> done)
	{
		// 200 rounds of 10 ms give about two seconds. A timeout returns silently, so callers check
		// the outcome themselves.
		for (int i = 0; i < 200 && !done(); i++)
		{
			client.Service();
			Thread.Sleep(10);
		}
	}

	/// <summary>
	/// Gives null if no response arrives within the wait. Each call adds another handler, which
	/// stays subscribed.
	/// </summary>
	string Answer(Client client, string args)
	{
		string answer = null;
		client.ResponseReceived += data => answer = data;
		client.OpCustom(args);
		ServiceUntil(client, () => answer != null);
		return answer;
	}

	[Fact]
	public void ConnectSendsIdOnce()
	{
		Client client = Connected();
		Assert.True(client.IsConnected);
		// The answer to a later operation comes after the server has printed every earlier one.
		Answer(client, "move|1");
		Assert.Single(Regex.Matches(printed.ToString(), "Operation 230: 225=player7"));
	}

	[Fact]
	public void CustomOperationIsAnswered()
	{
		Client client = Connected();
		// The server echoes parameters unchanged, yet the round trip ends each field with a bar
		// and drops empty ones, so "move||3|" comes back as "move|3|".
		Assert.Equal("move|3|4|", Answer(client, "move|3|4"));
		Assert.Equal("move|3|", Answer(client, "move||3|"));
	}

	[Fact]
	public void DisconnectIsSeenAfterService()
	{
		Client client = Connected();
		client.Disconnect();
		ServiceUntil(client, () => !client.IsConnected);
		Assert.False(client.IsConnected);
	}

	[Fact]
	public void NonzeroReturnCodeIsIgnored()
	{
		var client = new Client("player7");
		string answer = null;
		client.ResponseReceived += data => answer = data;
		// The response goes straight to the handler with no connection. It has the shape of a
		// valid answer (201 name, 202 args), so only ReturnCode 1 keeps the event from firing.
		client.OnOperationResponse(new OperationResponse { OperationCode = 200, ReturnCode = 1, Parameters = new Dictionary<byte, object> { { 201, "move" }, { 202, new string[0] } } });
		Assert.Null(answer);
	}

	[Fact]
	public void NothingListeningLeavesClientDisconnected()
	{
		// With the listener stopped, the connect attempt fails. Connected still returns because
		// ServiceUntil never throws.
		server.Stop();
		Assert.False(Connected().IsConnected);
	}
}
