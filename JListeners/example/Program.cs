// Plays Unity's part: builds an event from each line and sends it by method name, as SendMessage does.
using System;
using System.Text;

class Program
{
	static void Main(string[] args)
	{
		// Enum.Parse takes "String" or "Bytes", but also a number such as "2", which gives a
		// socket type outside the two names.
		var socketType = (ORTCPSocketType) Enum.Parse(typeof(ORTCPSocketType), args[0]);
		var listeners = new UnityEngine.MonoBehaviour[] { new JClientListener(), new JServerListener(), new JMultiServerListener() };
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// <handler> <clientID> [message]
			string[] parts = line.Split(new char[] { ' ' }, 3);
			// The split stops at three parts, so a message keeps its own spaces. A line with only
			// a handler and an id gives an empty message and a zero-byte packet.
			string message = parts.Length > 2 ? parts[2] : string.Empty;
			byte[] bytes = Encoding.UTF8.GetBytes(message);
			// int.Parse throws when the id is missing or is not a number, and that ends the
			// program.
			var eventParams = new ORTCPEventParams
			{
				client = new ORTCPClient { socketType = socketType },
				server = new ORTCPServer { socketType = socketType, gameObject = new UnityEngine.GameObject { name = "Server" } },
				clientID = int.Parse(parts[1]),
				message = message,
				packet = new ORSocketPacket { bytes = bytes, bytesCount = bytes.Length }
			};
			foreach (var listener in listeners)
			{
				// GetMethod finds only a public method with this name that takes one
				// ORTCPEventParams. Each listener that has one gets the event, and the others are
				// skipped, so one line can reach several listeners.
				listener.GetType().GetMethod(parts[0], new Type[] { typeof(ORTCPEventParams) })?.Invoke(listener, new object[] { eventParams });
			}
		}
	}
}
