/*
 * Wraps a Photon TCP peer so a caller can exchange pipe-delimited text commands with a server. The
 * caller calls Connect, then keeps calling Service so the peer delivers its callbacks. Once the
 * connection comes up, the client sends an authorization operation carrying its id. OpCustom turns
 * "action|arg|..." text into an action parameter plus a string array of arguments. A successful
 * custom response is turned back into that text form and raised through ResponseReceived.
 */
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;

namespace CustomServer
{
	public class Client : IPhotonPeerListener
	{
		#region PRIVATE_MEMBERS
		private const byte AUTHORIZATION_OPERATION = 230;
		private const byte CUSTOM_OPERATION = 200;
		private const byte ID_PARAMETER = 225;
		private const byte ACTION_PARAMETER = 201;
		private const byte ARGUMENTS_PARAMETER = 202;

		private bool isConnected;
		/// <summary>
		/// The server address comes from an environment variable when it is set; the second entry
		/// is the application name passed to peer.Connect.
		/// </summary>
		private string[] connectParams = new string[]{Environment.GetEnvironmentVariable("CUSTOM_SERVER_ADDRESS") ?? "192.168.88.39:4530","Master"};	
		private PhotonPeer peer;
		private string id = string.Empty;
		
		#endregion

		#region PUBLIC_METHODS

		public Client(string id) 
		{ 
			this.id = id;
			peer = new PhotonPeer(this, ConnectionProtocol.Tcp);
		}

		public bool IsConnected { get { return isConnected; } }

		public event Action<string> ResponseReceived;

		public void Connect()
		{
			peer.Connect(connectParams[0], connectParams[1]);
		}

		public void Disconnect()
		{
			peer.Disconnect();
		}

		public void Service() 
		{	
			peer.Service(); 
		}

		public void OpCustom(string args)
		{
			// For example, "move|1|2" becomes action "move" with arguments ["1","2"]. Empty
			// segments are dropped, so an empty or all-pipe string leaves no action and args[0]
			// throws.
			Dictionary<byte, object> parameters = GetCustomParams(GetSplitArgs(args));
			peer.OpCustom(CUSTOM_OPERATION, parameters, true);
		}
		#endregion

		#region INTERFACE_METHODS

		public void OnOperationResponse(OperationResponse operationResponse)
		{
			// Responses with a nonzero return code, and successful authorization responses, raise
			// nothing.
			if(operationResponse.ReturnCode == 0)
			{
				switch(operationResponse.OperationCode)
				{
					case AUTHORIZATION_OPERATION:
					{
					} break;
					
					case CUSTOM_OPERATION:
					{
						string data = GetResponseArgs((Dictionary<byte, object>) operationResponse.Parameters);
						if(ResponseReceived != null) ResponseReceived(data);
					} break;
				}
			}
		}

		public void OnStatusChanged(StatusCode statusCode)
		{
			switch(statusCode)
			{
				case StatusCode.Connect:
				{
					isConnected = true;
					// Authorization is sent as soon as the connection opens, before any custom
					// operation.
					Authorization();
				} break;

				case StatusCode.Disconnect:
				{
					isConnected = false;
				} break;
			}
		}

		public void DebugReturn(DebugLevel level, string message) { }

		public void OnEvent(EventData eventData) { }


		#endregion

		#region PRIVATE_METHODS
		private void Authorization()
		{
			Dictionary<byte, object> data = new Dictionary<byte, object>();
			data[ID_PARAMETER] = id;
			peer.OpCustom(AUTHORIZATION_OPERATION, data, true);
		}

		private List<string> GetSplitArgs(string args)
		{
			return new List<string>(args.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
		}

		private Dictionary<byte, object> GetCustomParams(List<string> args)
		{
			Dictionary<byte, object> parameters = new Dictionary<byte, object>();
			parameters[ACTION_PARAMETER] = args[0];
			args.RemoveAt(0);
			parameters[ARGUMENTS_PARAMETER] = args.ToArray();
			return parameters;
		}

		private string GetResponseArgs(Dictionary<byte, object> parameters)
		{
			// Every item gets a trailing pipe, so action "move" with ["1","2"] yields "move|1|2|".
			string args = string.Format("{0}|", parameters[ACTION_PARAMETER]);
			string[] arguments = (string[])parameters[ARGUMENTS_PARAMETER];

			foreach (var item in arguments)
			{
				args += string.Format("{0}|", item);
			}
			return args;
		}
		#endregion
	}
}
