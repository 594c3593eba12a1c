// Stand-in for the game's server: it prints each operation and sends it back with ReturnCode 0.
using ExitGames.Client.Photon;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace PhotonServer
{
	public static class Server
	{
		public static void Main(string[] args)
		{
			Start(int.Parse(args[0]));
			Thread.Sleep(Timeout.Infinite);
		}

		public static TcpListener Start(int port)
		{
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("Listening on " + listener.LocalEndpoint);
			Task.Run(() =>
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					Task.Run(() => Serve(client));
				}
			});
			return listener;
		}

		private static void Serve(TcpClient client)
		{
			using (client)
			{
				var reader = new BinaryReader(client.GetStream());
				try
				{
					while (true)
					{
						OperationResponse operation = Frame.Read(reader);
						Console.WriteLine("Operation " + operation.OperationCode + ": " + string.Join(", ", operation.Parameters.Select(p => p.Key + "=" + (p.Value as string ?? "[" + string.Join(", ", (string[]) p.Value) + "]"))));
						Frame.Write(new BinaryWriter(client.GetStream()), operation.OperationCode, 0, operation.Parameters);
					}
				}
				catch (IOException)
				{
					// The client has gone.
				}
			}
		}
	}
}
