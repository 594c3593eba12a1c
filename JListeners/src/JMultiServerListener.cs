/*
 * Logs server-side events for several clients to the Unity console, tagging each line with the
 * event's clientID so connections can be told apart. OnDataReceived reads the socket type from
 * eventParams.client. Start, Update and Main do nothing.
 */
using System;

[Serializable]
public class JMultiServerListener : UnityEngine.MonoBehaviour
{
	public JMultiServerListener()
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
		UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Server connected: ", eventParams.clientID));
	}
	
	public virtual void OnServerDisconnect(ORTCPEventParams eventParams)
	{
		UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Server disconnected: ", eventParams.clientID));
	}
	
	public virtual void OnDataReceived(ORTCPEventParams eventParams)
	{
		// Only String is tested here, so every other socket type takes the packet path below.
		if (eventParams.client.socketType == ORTCPSocketType.String) 
		{
			// The clientID and message are joined by " -> ", so client 3 sending "hi" logs "Data
			// Received: 3 -> hi".
			UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Data Received: ", eventParams.clientID), " -> "), eventParams.message));
		}
		else
		{
			// ORSocketPacket
			var packet = eventParams.packet;
			UnityEngine.MonoBehaviour.print(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Bytes Received (Length = ", packet.bytesCount), "): "), packet.bytes));
		}
	}

	public virtual void Main()
	{
	}
}
