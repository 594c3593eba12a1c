/*
 * Logs single-server events to the Unity console. Connect and disconnect name the server's
 * gameObject, and OnDataReceived picks its format from eventParams.server's socket type, where the
 * client listener reads eventParams.client. Start, Update and Main do nothing.
 */
using System;

[Serializable]
public class JServerListener : UnityEngine.MonoBehaviour
{
	public JServerListener()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnServerConnect(ORTCPEventParams eventParams)
	{
		UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Server connected: ", eventParams.server.gameObject));
	}
	
	public virtual void OnServerDisconnect(ORTCPEventParams eventParams)
	{
		UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Server disconnected: ", eventParams.server.gameObject));
	}
	
	public virtual void OnDataReceived(ORTCPEventParams eventParams)
	{
		if (eventParams.server.socketType == ORTCPSocketType.String) 
		{
			// String sockets log only the message text, for example "Data Received: hello".
			UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Data Received: ", eventParams.message));
		}
		else
		{
			// Socket types other than String and Bytes log nothing.
			if (eventParams.server.socketType == ORTCPSocketType.Bytes) 
			{
				// ORSocketPacket
				var packet = eventParams.packet;
				UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Bytes Received (Length = ", packet.bytesCount), "): "), packet.bytes));
			}
		}
	}
    
	public virtual void Main()
	{
	}
}
