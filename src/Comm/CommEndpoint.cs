/*
 * Abstract base for a connection endpoint. Subclasses implement connecting, disconnecting, a
 * connection check and sending bytes on a numbered channel, and they report connection results and
 * incoming messages to subscribers through four events.
 */
namespace SOLVEFEN.TimApi.Comm
{
	public abstract class CommEndpoint
	{
		/// <summary>
		/// The int carries the error code for a failed connection attempt.
		/// </summary>
		public delegate void ConnectFailedHandler(int error);

		public delegate void ConnectedHandler();

		public delegate void DisconnectedHandler();

		public delegate void MessageReceivedHandler(GalteDexMsgData data);

		public abstract void Dispose();

		public abstract void Connect();

		public abstract void Disconnect();

		public abstract bool isConnected();

		public abstract void SendMessage(int channel, byte[] message);

		public abstract event DisconnectedHandler OnDisconnected;

		public abstract event ConnectedHandler OnConnected;

		public abstract event ConnectFailedHandler OnConnectFailed;

		public abstract event MessageReceivedHandler MessageReceived;
	}
}
