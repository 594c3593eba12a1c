/*
 * Logs TCP client events to the Unity console: each handler takes an ORTCPEventParams and prints a
 * labelled line, and OnDataReceived picks its format from the client's socket type. Start, Update
 * and Main do nothing.
 */
using System;

[Serializable]
public class JClientListener : UnityEngine.MonoBehaviour
{
	public JClientListener()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnClientConnect(ORTCPEventParams eventParams)
	{
		UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Client connected: ", eventParams));
	}
	
	public virtual void OnClientDisconnect(ORTCPEventParams eventParams)
	{
		UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Client disconnected: ", eventParams));
	}
	
	public virtual void OnClientConnectionRefused(ORTCPEventParams eventParams)
	{
		UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Client connection refused: ", eventParams));
	}
	
	public virtual void OnDataReceived(ORTCPEventParams eventParams)
	{
		// For string sockets the whole event parameters object is appended to the label, not a
		// message field.
		if (eventParams.client.socketType == ORTCPSocketType.String) 
		{
			UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Data received: ", eventParams));
		}
		else
		{
			// Socket types other than String and Bytes fall through and log nothing.
			if (eventParams.client.socketType == ORTCPSocketType.Bytes) 
			{
				// ORSocketPacket
				var packet = eventParams.packet;
				// A 4-byte packet, for example, logs "Bytes Received (Length = 4): " followed by
				// the bytes value.
				UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Bytes Received (Length = ", packet.bytesCount), "): "), packet.bytes));
			}
		}
	}

	public virtual void Main()
	{
	}
}
