// Stand-in for the Photon client library, which no registry serves: what CustomServer.Client uses,
// over plain TCP with a wire format of its own.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace ExitGames.Client.Photon
{
	public enum ConnectionProtocol
	{
		Tcp
	}

	public enum StatusCode
	{
		Connect,
		Disconnect
	}

	/// <summary>
	/// Empty in this stub; Photon's DebugLevel defines levels such as ERROR, WARNING and INFO.
	/// </summary>
	public enum DebugLevel
	{
	}

	public class EventData
	{
	}

	public class OperationResponse
	{
		public byte OperationCode;
		public short ReturnCode;
		public Dictionary<byte, object> Parameters;
	}

	public interface IPhotonPeerListener
	{
		void DebugReturn(DebugLevel level, string message);
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
		void OnEvent(EventData eventData);
	}

	public class PhotonPeer
	{
		private readonly IPhotonPeerListener listener;
		// What Service() hands the listener, in the order it came.
		private readonly ConcurrentQueue<Action> callbacks = new ConcurrentQueue<Action>();
		private TcpClient connection;

		public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocol)
		{
			// The protocol argument is ignored, and this stub always uses plain TCP, unlike
			// Photon, where it selects the transport.
			this.listener = listener;
		}

		// Connects to "host:port" in the background; the status comes with a later Service().
		public bool Connect(string address, string applicationName)
		{
			// The applicationName is ignored here, while Photon sends it so the server can pick
			// the application.
			string[] hostPort = address.Split(':');
			connection = new TcpClient();
			TcpClient current = connection;
			Task.Run(() =>
			{
				try
				{
					current.Connect(hostPort[0], int.Parse(hostPort[1]));
					callbacks.Enqueue(() => listener.OnStatusChanged(StatusCode.Connect));
					var reader = new BinaryReader(current.GetStream());
					while (true)
					{
						OperationResponse response = Frame.Read(reader);
						callbacks.Enqueue(() => listener.OnOperationResponse(response));
					}
				}
				catch (Exception)
				{
					// Refused, closed by Disconnect() or by the server.
					callbacks.Enqueue(() => listener.OnStatusChanged(StatusCode.Disconnect));
				}
			});
			return true;
		}

		public void Disconnect()
		{
			connection.Close();
		}

		public void Service()
		{
			Action callback;
			while (callbacks.TryDequeue(out callback))
			{
				callback();
			}
		}

		public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
		{
			lock (connection)
			{
				Frame.Write(new BinaryWriter(connection.GetStream()), customOpCode, 0, customOpParameters);
			}
			return true;
		}
	}

	// The wire format, both ways: codes, then each parameter's key and its string or strings.
	public static class Frame
	{
		public static void Write(BinaryWriter writer, byte operationCode, short returnCode, Dictionary<byte, object> parameters)
		{
			writer.Write(operationCode);
			writer.Write(returnCode);
			writer.Write((byte) parameters.Count);
			foreach (var parameter in parameters)
			{
				string[] values = parameter.Value as string[] ?? new string[] { (string) parameter.Value };
				writer.Write(parameter.Key);
				writer.Write(parameter.Value is string);
				writer.Write(values.Length);
				Array.ForEach(values, writer.Write);
			}
			writer.Flush();
		}

		public static OperationResponse Read(BinaryReader reader)
		{
			var response = new OperationResponse { OperationCode = reader.ReadByte(), ReturnCode = reader.ReadInt16(), Parameters = new Dictionary<byte, object>() };
			for (int count = reader.ReadByte(); count > 0; count--)
			{
				byte key = reader.ReadByte();
				bool single = reader.ReadBoolean();
				var values = new string[reader.ReadInt32()];
				for (int i = 0; i < values.Length; i++)
				{
					values[i] = reader.ReadString();
				}
				response.Parameters[key] = single ? (object) values[0] : values;
			}
			return response;
		}
	}
}
