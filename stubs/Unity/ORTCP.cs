// Stand-in for the TCP asset whose events the listeners receive: only the members they read.
public enum ORTCPSocketType
{
	String,
	Bytes
}

public class ORSocketPacket
{
	public byte[] bytes;
	public int bytesCount;
}

public class ORTCPClient : UnityEngine.MonoBehaviour
{
	public ORTCPSocketType socketType;
}

public class ORTCPServer : UnityEngine.MonoBehaviour
{
	public ORTCPSocketType socketType;
}

public class ORTCPEventParams
{
	public ORTCPClient client;
	public ORTCPServer server;
	public int clientID;
	public string message;
	public ORSocketPacket packet;

	public override string ToString()
	{
		return "[" + clientID + "] " + message;
	}
}
