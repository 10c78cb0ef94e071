/*
 * Keeps one TCP link to a terminal, driven by a state machine that reacts to events posted through
 * MessageHandler and runs handler steps when it leaves and enters states. In fixed-IP mode it
 * connects to the configured address and retries on a timer after a failure. In broadcast mode it
 * sends UDP TerminalRequest datagrams, and a shared static UDP listener routes each TerminalInfo
 * reply to the endpoint registered under the reply's TID; the IP and port in the reply become the
 * connect target. Outgoing messages are queued and sent one at a time, each wrapped in a nine-byte
 * header, and each send's completion callback starts the next. Incoming bytes go through a
 * byte-by-byte parser that rebuilds frames across reads, while socket callbacks report back only
 * by posting events such as E_SOCKET_OPEN and E_SOCKET_CLOSED.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SOLVEFEN.TimApi.Utility;
using SOLVEFEN.TimApi.Constants;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using SOLVEFEN.TimApi.Utility.Logger;
using ProtocolType = System.Net.Sockets.ProtocolType;

namespace SOLVEFEN.TimApi.Comm
{
    /// <summary>
    /// Async socket callbacks never change the state themselves; they post events and OnEventSm
    /// decides what happens. The socket, the state, the send queue and the receive parser fields
    /// belong to one endpoint. The UDP listener and the list of broadcast addresses are static and
    /// shared by all endpoints.
    /// </summary>
    public class SocketCommEndpoint : CommEndpoint, MessageTarget
    {
        /// <summary>
        /// S_IDLE is the start state. S_OPENING is connecting, S_OPEN is connected, S_DISCONNECTING
        /// waits for the closed socket and S_DISCONNECTED waits for the retry timer. S_LISTEN and
        /// S_CONNECT_LISTEN broadcast for the terminal, with slow and fast timers. S_SERIAL_CLOSED
        /// is reached for modes other than fixed IP and broadcast.
        /// </summary>
        public enum StateType { 
            S_SERIAL_CLOSED, 
            S_LISTEN,
            S_CONNECT_LISTEN,
            S_IDLE, 
            S_DISCONNECTED, 
            S_OPENING, 
            S_OPEN, 
            S_DISCONNECTING, 
            INVALID_STATE };

        /// <summary>
        /// Names the steps ProcessHandler can run. Each maps to one protected method returning an
        /// int, and a result of 0 or below makes OnEventSm stop the current transition and return
        /// false.
        /// </summary>
        private enum HandlerType { 
            ePrepareBroadcast, 
            eStartListen, 
            eSendBroadcastIfSet, 
            eStartBroadcastTimer, 
            eStopTimer,
            eSocketOpen, 
            eSocketOpenFailed, 
            eEvalSocketMode, 
            eConnect, 
            eDisConnect, 
            eSocketClosed, 
            eCloseSocket, 
            Invalid_Handler };

        /// <summary>
        /// Carries the socket, the owning endpoint and, for receives, the buffer into the static
        /// async callbacks, which have no instance of their own.
        /// </summary>
        private class StateObject
        {
            public Socket workSocket;
            public SocketCommEndpoint handler;
            public byte[] buffer;
        }

        public static string LOGGER_NAME = "TimApi.Comm";
        public static string CLASS_NAME = "SOLVEFEN.TimApi.Comm.SocketCommEndpoint";
        private static Logger logger = Logger.getLogger(LOGGER_NAME);

        /// <summary>
        /// Maps a terminal ID to its endpoint so that TranslateUdp, which runs on the shared static
        /// listener, can hand a reply to the right instance. Only IDs of 8 or more characters are
        /// registered.
        /// </summary>
        private static Dictionary<String, SocketCommEndpoint> SocketCommEndpoints = new Dictionary<String, SocketCommEndpoint>();

        //time in ms for connecting to terminal
        private static int GalteDex_RETRY_CONNECT_TIMER = 10000;

        /// <summary>
        /// Default terminal TCP port, the UDP port the shared listener binds for TerminalInfo
        /// replies, and the UDP port that TerminalRequest broadcasts are sent to.
        /// </summary>
        public static int DEFAULT_SIXMLTCP_TERMINAL_PORT = 7784;
		public static int DEFAULT_SIXMLTCP_UDP_PORT = 33335;
		public static int DEFAULT_SIXMLTCP_BROADCAST_PORT = 33334;

        public override event DisconnectedHandler OnDisconnected;
        public override event ConnectedHandler OnConnected;
        public override event ConnectFailedHandler OnConnectFailed;
        public override event MessageReceivedHandler MessageReceived;

        /// <summary>
        /// Written into byte 5 of each outgoing header. OnReceiveData changes it only when it is 0
        /// and the peer sends 2.
        /// </summary>
        private byte m_TransportLayerVersion = 2;

        TerminalSettings m_Settings;
        protected Socket socket;
        protected StateType state = StateType.S_IDLE;
        protected int broadcastCounter = 0;
        /// <summary>
        /// Static: created by the first broadcast-mode endpoint that enters a listen state, then
        /// used for every endpoint.
        /// </summary>
        protected static Socket udpListenSocket;
        /// <summary>
        /// Static and rebuilt by each PrepareBroadcast call, so the interface filter of the most
        /// recent caller decides where every endpoint's broadcasts go.
        /// </summary>
        protected static List<IPAddress> addressBroadcast;

        /// <summary>
        /// Trace of one OnMessage call. OnEventSm, ProcessHandler and SetStateSm append to it, and
        /// OnMessage logs it at FINE.
        /// </summary>
        protected string smLog = "";
        protected string smLogBuf = "";
        protected int smIdleLogFlag;

        protected Message msg0;

        /// <summary>
        /// The head of the queue is the message currently being sent. It stays queued until its
        /// send completes or fails, so a count above one means a send is already in flight.
        /// </summary>
        private Queue<GalteDexMsgData> galtedexMsgQueue = new Queue<GalteDexMsgData>();
        private Mutex sendQueueMutex = new Mutex();

        private bool m_isConnected = false;
        /// <summary>
        /// Receive parser position within the current frame: 0 to 4 magic, 5 version, 6 and 7
        /// length, 8 channel, 9 onward payload. It survives across reads, so a frame can span
        /// several receives.
        /// </summary>
        private int readState = 0;
        private byte[] buffer = new byte[1];
        private byte[] magic = new byte[6];
        private int readLength = 0;
        private int receiveChannel = 0;
        /// <summary>
        /// Set when E_CONNECT arrives during S_DISCONNECTING and consumed when that close finishes.
        /// </summary>
        private bool connectAfterClose = false;


        /// <summary>
        /// SocketCommEndpoint constructor
        /// </summary>
        /// <param name="settings">the settings</param>
        public SocketCommEndpoint(TerminalSettings settings)
        {
            logger.entering(CLASS_NAME, "<constructor>");
            m_Settings = settings;

            // Dictionary.Add throws on a duplicate ID, and the empty catch swallows it. A second
            // endpoint with an ID already registered is then left out of the registry, and
            // TranslateUdp keeps routing that ID to the first one.
            try
            {
                if (m_Settings.TerminalId.Length >= 8)
                {
                    SocketCommEndpoint.SocketCommEndpoints.Add(m_Settings.TerminalId, this);
                }
            }
            catch { }
                
            logger.exiting(CLASS_NAME, "<constructor>");
        }

        #region Interface MessageTarget

        /// <summary>
        /// Entry point for events delivered to this target. It resets the trace, runs OnEventSm
        /// with the message's type and returns its result. An exception is logged as SEVERE and
        /// yields false. The trace is logged only when something was appended to it.
        /// </summary>
        public bool OnMessage(Message msg)
        {
            bool ret = false;
            smLog = "";
            try
            {
                ret = OnEventSm(msg.type, msg);
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, String.Format("OnEventSm: {0}", ex.ToString()));
            }
            if (smLog.Length > 1)
            {
                logger.log(Level.FINE, smLog);
            }
            return ret;
        }

        public string GetClassName()
        {
            return "GalteDexTcpPort";
        }

        #endregion Implementation of MessageTarget

        #region Implementation of IFCommPort

        public string GetStateName()
        {
            return StateName(state);
        }

        /// <summary>
        /// Attempt to connect to a remote device.
        /// </summary>
        public override void Connect()
        {
            // Does not touch the socket. It queues E_CONNECT, and OnEventSm then picks fixed-IP or
            // broadcast behaviour from the current state and mode.
            MessageHandler.MsgSend(MessageType.E_CONNECT, this);
        }

        /// <summary>
        /// Disconnect from the remote device.
        /// </summary>
        public override void Disconnect()
        {
            // Queues E_DISCONNECT. In S_OPEN this shuts the socket down, in S_DISCONNECTED it
            // returns to S_IDLE, and in S_IDLE it is accepted without action.
            MessageHandler.MsgSend(MessageType.E_DISCONNECT, this);
        }

        public override void Dispose()
        {
            // Cleanup only queues E_DISCONNECT, so the event may still be processed after the
            // registry entry is removed below. Removal is by ID and uses the same 8-character
            // minimum as registration.
            Cleanup();
            if (m_Settings.TerminalId.Length >= 8)
            {
                SocketCommEndpoint.SocketCommEndpoints.Remove(m_Settings.TerminalId);
            }
        }

        /// <summary>
        /// Send a message.
        /// </summary>
        /// <param name="msg">The GalteDexMsgData object containing galtedex protocol channel data
        /// and the message to be sent.</param>
        /// <returns>boolean</returns>
        public bool SendMessage(GalteDexMsgData msg)
        {
            // The mutex guards only the queue, never the network call.
            sendQueueMutex.WaitOne();
            galtedexMsgQueue.Enqueue(msg);
            // A count of 1 means the queue was empty before this message, so no send is running
            // and one must be started here. Otherwise the running send's completion picks this
            // message up later. Example: three quick calls see counts 1, 2 and 3, and only the
            // first starts a send.
            if (galtedexMsgQueue.Count == 1)
            {
                // Released before sending so that BeginSend runs outside the lock.
                sendQueueMutex.ReleaseMutex();
                SendNextSendMsg();
                return true;
            }
            else
            {
                sendQueueMutex.ReleaseMutex();
                return true;
            }
        }
        public override void SendMessage(int channel, byte[] message)
        {
            // Wraps the channel and the raw bytes into the queued form used by the send path.
            GalteDexMsgData msgData = new GalteDexMsgData(channel, message);
            SendMessage(msgData);
        }

        /// <summary>
        /// Check if connected to a remote device.
        /// </summary>
        /// <returns>boolean</returns>
        public override bool isConnected()
        {
            return m_isConnected;
        }

        /// <summary>
        /// Frees resources associated with this object, closing socket connections, etc.
        /// </summary>
        public void Cleanup()
        {
            // Same as Disconnect: it only queues E_DISCONNECT.
            Disconnect();
        }

        #endregion Implementation of IFCommPort

        protected int Start(Message msg)
        {
            return 1;
        }

        /// <summary>
        /// calculates the subnet broadcast address of the specified cidr address 
        /// </summary>
        private static IPAddress GetBroadcastAddress(IPAddress address, IPAddress mask)
        {
            uint ipAddress = BitConverter.ToUInt32(address.GetAddressBytes(), 0);
            uint ipMaskV4 = BitConverter.ToUInt32(mask.GetAddressBytes(), 0);
            uint broadCastIpAddress = ipAddress | ~ipMaskV4;

            return new IPAddress(BitConverter.GetBytes(broadCastIpAddress));
        }

        protected int PrepareBroadcast(Message msg)
        {
            // The counter is reset in every mode, so entering S_LISTEN or S_CONNECT_LISTEN always
            // starts a fresh round of requests. The address list is only built in broadcast mode.
            broadcastCounter = 0;
            if(m_Settings.ConnectionMode != ConnectionMode.BROADCAST)
            {
				return 1;
			}
            
            string strLog = "";
            if (logger.isLoggable(Level.INFO))
            {
                strLog = "Supported broadcast interfaces: ";
            }
            // An empty BroadcastInterface means every IPv4 address with a mask on every interface
            // is used. Otherwise only addresses of the interface whose name matches exactly after
            // trimming are used.
            string netInterfaceName = m_Settings.BroadcastInterface.Trim();

            addressBroadcast = new List<IPAddress>();

            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach(NetworkInterface networkInterface in networkInterfaces)
            {
                foreach (UnicastIPAddressInformation ip in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    // Addresses without an IPv4 mask are skipped, because no subnet broadcast can
                    // be computed for them.
                    if (ip.Address.AddressFamily == AddressFamily.InterNetwork && ip.IPv4Mask != null)
                    {
                        IPAddress broadcast = GetBroadcastAddress(ip.Address, ip.IPv4Mask);
                        if (logger.isLoggable(Level.INFO))
                        {
                            strLog += networkInterface.Name + " IP: " + broadcast.ToString() + ","; 
                        }
                        if (!string.IsNullOrEmpty(netInterfaceName))
                        {
                            if (networkInterface.Name == netInterfaceName)
                            {
                                addressBroadcast.Add(broadcast);
                            }
                        }
                        else
                        {
                            addressBroadcast.Add(broadcast);
                        }
                    }
                }
            }

            if (logger.isLoggable(Level.INFO))
	        {
                logger.info(strLog);
            }

            if (addressBroadcast.Count == 0)
            {
                addressBroadcast.Add(IPAddress.Broadcast);
            }
            foreach (IPAddress address in addressBroadcast)
            {
                logger.info("Broadcast is sended on: " + address.ToString());
            }

            return 1;
        }
        
        protected int StartListen(Message msg) 
        {
            // Creates the shared listener only once. Later calls, and all calls outside broadcast
            // mode, do nothing. A failure is logged and still returns 1, so the transition goes
            // on.
            try {
                if(m_Settings.ConnectionMode == ConnectionMode.BROADCAST
                    && udpListenSocket == null) 
                {
                    logger.info("StartListen");
                    
                    udpListenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    // ReuseAddress lets the bind succeed when another socket on this host already
                    // uses the UDP port.
                    udpListenSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                    if (!udpListenSocket.IsBound)
                    {
                        udpListenSocket.Bind(new IPEndPoint(IPAddress.Any, SocketCommEndpoint.DEFAULT_SIXMLTCP_UDP_PORT));
                    }
                    // The state object names this endpoint, but ReadUDP_Callback routes each reply
                    // by the TID inside it, not by this handler.
                    StateObject udpObj = new StateObject();
                    udpObj.workSocket = udpListenSocket;
                    udpObj.handler = this;
                    udpObj.buffer = new byte[256];
                    udpListenSocket.BeginReceive(udpObj.buffer, 0, udpObj.buffer.Length, 0, new AsyncCallback(ReadUDP_Callback), udpObj);
                }
            } catch (Exception ex) {
				logger.log(Level.SEVERE, "UpdSocket: failed to listen: ", ex);
            }

            return 1;
        }

        public static void ReadUDP_Callback(IAsyncResult ar)
        {
            // Static because the listener is shared. A datagram with data is decoded as ASCII and
            // routed, and then the receive is re-armed with the same 256-byte buffer. A
            // zero-length result is not re-armed. An exception in EndReceive is logged and a new
            // receive is started, while one from TranslateUdp returns without re-arming.
            StateObject udpObj = (StateObject)ar.AsyncState;
            Socket udpListenSocket = udpObj.workSocket;
            try
            {
                int read = udpListenSocket.EndReceive(ar);
                if (read > 0)
                {
                    try
                    {
                        // translate the data here
                        String strData = System.Text.Encoding.ASCII.GetString(udpObj.buffer, 0, read);
                        TranslateUdp(strData);
                    }
                    catch (Exception e)
                    {
                        logger.log(Level.WARNING, udpObj.buffer, read);
                        logger.log(Level.WARNING, "TranslateUdp failed: ", e);
                        return;
                    }

                    udpListenSocket.BeginReceive(udpObj.buffer, 0, udpObj.buffer.Length, 0, new AsyncCallback(ReadUDP_Callback), udpObj);
                }
            }
            catch (Exception e)
            {
                logger.log(Level.WARNING, "ReadUDP_Callback: ", e.Message);
                udpListenSocket.BeginReceive(udpObj.buffer, 0, udpObj.buffer.Length, 0, new AsyncCallback(ReadUDP_Callback), udpObj);
            }
        }

        protected static void TranslateUdp(String msg)
        {
            logger.log(Level.INFO, "udp received from IP: " + msg);
            string terminal_id = "";
            string ip = "";
            string port = "";

            try
            {
                string[] strSplits = msg.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                if (strSplits.Length < 3)
                {
                    logger.log(Level.WARNING, "GALTEDEX_UDP illegal data received: to short");
                    return;
                }
                if (strSplits[0] != "GalteDex")
                {
                    logger.log(Level.WARNING, "GALTEDEX_UDP illegal data received: not GalteDex");
                    return;
                }
                if (strSplits[1] != "TerminalInfo")
                {
                    logger.log(Level.WARNING, "GALTEDEX_UDP illegal data received: not TerminalInfo");
                    return;
                }

                Dictionary<string, string> parameter = new Dictionary<string, string>();
                foreach (String substr in strSplits)
                {
                    // The first two lines have no colon and are skipped. Only the text between the
                    // first and second colon is kept as the value. A key seen twice keeps its
                    // first value, because Add throws and the catch ignores it.
                    string[] subSplits = substr.Split(':');
                    if (subSplits.Length >= 2)
                    {
                        try
                        {
                            parameter.Add(subSplits[0].Trim(), subSplits[1].Trim());
                        }
                        catch
                        { }
                    }
                }
                // The lookups run in the order TID, IP, Port. A missing key throws and leaves that
                // value and every later one empty. An empty TID then matches no registered
                // endpoint, and only a warning is logged.
                try
                {
                    terminal_id = parameter["TID"];
                    ip = parameter["IP"];
                    port = parameter["Port"];
                }
                catch { }
            }
            catch (Exception e)
            {
                logger.log(Level.WARNING, "udp received failed: " + msg);
                logger.log(Level.WARNING, "TranslateUdp failed: ", e);
                return;
            }

            if (SocketCommEndpoints.ContainsKey(terminal_id))
            {
                SocketCommEndpoints[terminal_id].UdpReceived(ip, port);
            }
            else
            {
                logger.log(Level.WARNING, "TranslateUdp no corresponding SocketCommEndpoint found : ", terminal_id);
            }

        }

        internal void UdpReceived(string ip, string port)
        {
            // Ignored unless this endpoint is in broadcast mode. It overwrites the connect target
            // in the settings. An empty port keeps the old one. A non-numeric port throws inside
            // the try, so the IP is still updated and P_M_UDP_DATA is still posted.
            if (m_Settings.ConnectionMode == ConnectionMode.BROADCAST)
            {
                try
                {
                    m_Settings.ConnectionIPString = ip;
                    if (port.Length > 0)
                    {
                        m_Settings.ConnectionIPPort = Convert.ToInt32(port);
                    }
                }
                catch { }
                // P_M_UDP_DATA moves S_LISTEN, S_CONNECT_LISTEN and S_DISCONNECTED to S_OPENING,
                // whose entry step connects to the address just stored.
                MessageHandler.MsgSend(new Message(MessageType.P_M_UDP_DATA), this);
            }
        }

        protected int EvalSocketMode(Message msg)
        {
            // The return code selects the next state in the callers: 2 for fixed IP, 4 for
            // broadcast, 1 for any other mode. Callers map 1 to S_OPENING when coming from S_IDLE,
            // and to S_SERIAL_CLOSED after a failure.
            switch(m_Settings.ConnectionMode)
            {
                case ConnectionMode.ON_FIX_IP:
                {
                    return 2;
                }
                case ConnectionMode.BROADCAST:
                {
                    return 4;
                }
            }

            return 1;
        }

        /// <summary>
		/// Starts the broadcast timer while listening for a connection, otherwise the reconnect timer.
		/// </summary>
        protected int StartBroadcastTimer(Message msg)
        {
            // SetStateSm assigns the new state before running entry steps, so entering
            // S_CONNECT_LISTEN takes this branch. Trace: on entry a request is sent at counter 0,
            // then the counter becomes 1. Timer: counter 2, request. Timer: counter 3, request.
            // Timer: counter 4, and SendBroadcastIfSet posts E_SOCKET_CLOSED. That gives three
            // requests about 2.5 s apart.
            if (state == StateType.S_CONNECT_LISTEN)
	        {
                broadcastCounter++;
		        MessageHandler.SetTimer(2500, MessageType.E_TIMER, this);
            }
            else
	        {
		        // S_LISTEN and S_DISCONNECTED get the 10000 ms timer and leave the counter
		        // unchanged.
		        MessageHandler.SetTimer(SocketCommEndpoint.GalteDex_RETRY_CONNECT_TIMER, MessageType.E_TIMER, this);
	        }
            return 1;
        }

        protected int StopTimer(Message msg) {
            // Run as the exit step when leaving S_LISTEN, S_CONNECT_LISTEN or S_DISCONNECTED, so a
            // pending E_TIMER is cleared before the next state.
            MessageHandler.ClearTimer(MessageType.E_TIMER, this);
            return 1;
        }

        protected int SendBroadcastIfSet(Message msg)
	    {
            // Returns 0 outside broadcast mode, which makes OnEventSm return false at that point.
            // In S_LISTEN this step runs before the timer is restarted on E_TIMER, so the timer is
            // then not restarted.
            if (m_Settings.ConnectionMode != ConnectionMode.BROADCAST)
            {
                return 0;
            }
			// Reaching 4 ends the fast round by posting E_SOCKET_CLOSED, which S_CONNECT_LISTEN
			// treats as a failed open. In broadcast mode that leads to S_LISTEN, whose entry
			// resets the counter. Only S_CONNECT_LISTEN increments the counter, so S_LISTEN keeps
			// broadcasting every 10 s.
			if(broadcastCounter >= 4)
			{
                MessageHandler.MsgSend(new Message(MessageType.E_SOCKET_CLOSED), this);
				return 1;
			}
            // A new UdpClient is made for each call, with EnableBroadcast set so that sends to
            // broadcast addresses are allowed. The request uses the same line format that
            // TranslateUdp parses, with TerminalRequest as the second line.
            UdpClient udpc = new UdpClient();
            udpc.EnableBroadcast = true;
            string strData = "GalteDex\r\n";
            strData += "TerminalRequest\r\n";
            strData += "TID: " + m_Settings.TerminalId + "\r\n";
            strData += "Connect: false";
            strData += "\r\n";
            Byte[] packetData = Encoding.ASCII.GetBytes(strData);

            // Every address collected by PrepareBroadcast gets the same datagram on the broadcast
            // port.
            foreach (IPAddress address in addressBroadcast)
            {
                IPEndPoint ep = new IPEndPoint(address, SocketCommEndpoint.DEFAULT_SIXMLTCP_BROADCAST_PORT);
                udpc.Send(packetData, packetData.Length, ep);
            }
            logger.log(Level.INFO, "Broadcast sended: ", strData);

            return 1;
        }

        protected int Connect(Message msg)
        {
            // Entry step of S_OPENING. Every failure is reported as E_SOCKET_CLOSED, which
            // S_OPENING turns into OnConnectFailed and a mode-dependent next state.
            logger.log(Level.FINE, "Connect");

            // Connect to a remote device.
            if (m_Settings.ConnectionIPString.Equals("localhost", StringComparison.CurrentCultureIgnoreCase))
            {
                m_Settings.ConnectionIPString = "127.0.0.1";
            }

            // Establish the remote endpoint for the socket.
            IPAddress ipAddress;
            if (!IPAddress.TryParse(m_Settings.ConnectionIPString, out ipAddress))
            {
                MessageHandler.MsgSend(MessageType.E_SOCKET_CLOSED, this);
                return 1;
            }
            int port = m_Settings.ConnectionIPPort;
            IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);
                        
            // A new socket is made for each attempt and replaces the field. The state object
            // captures this socket, so the callbacks work on the socket they were started with.
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, true);

            // Connect to the remote endpoint
            try
            {
                // Create the state object.
                StateObject state = new StateObject();
                state.workSocket = socket;
                state.handler = this;

                socket.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), state);
            }
            catch(Exception)
            {
                MessageHandler.MsgSend(MessageType.E_SOCKET_CLOSED, this);
            }

            return 1;
        }

        private static void ConnectCallback(IAsyncResult ar)
        {
            logger.log(Level.FINE, "ConnectCallback");
            // Posts E_SOCKET_OPEN before starting the first receive. Any exception, or a socket
            // that is not connected, becomes E_SOCKET_CLOSED for the handler.
            StateObject state = (StateObject)ar.AsyncState;
            // Complete the connection.
            try
            {
                state.workSocket.EndConnect(ar);
                if (state.workSocket.Connected)
                {
                    MessageHandler.MsgSend(MessageType.E_SOCKET_OPEN, state.handler);
                    state.handler.BeginReceive();
                }
                else
                {
                    logger.log(Level.WARNING, "ConnectCallback: ", "workSocket not connected");
                    MessageHandler.MsgSend(MessageType.E_SOCKET_CLOSED, state.handler);
                }

            }
            catch (Exception e)
            {
                logger.log(Level.WARNING, "ConnectCallback: ", e.Message);
                MessageHandler.MsgSend(MessageType.E_SOCKET_CLOSED, state.handler);
            }
        }

        //increase to be able to handle more data.... 
        //should not be a problem because we receive a minimum of 9 bytes(data + prot + 8 bytes header = 9)
        //so we only need 9 bytes to get the other member variables
        //2048 for example should be enough...
        protected void BeginReceive()
        {
            // Each receive gets a fresh state object and a 2048-byte buffer. The frame parser
            // keeps its position in fields, so frames larger than one buffer are still assembled
            // across callbacks.
            StateObject stateObj = new StateObject();
            stateObj.workSocket = socket;
            stateObj.handler = this;
            stateObj.buffer = new byte[2048];


            try
            {
                socket.BeginReceive(stateObj.buffer, 0, stateObj.buffer.Length, 0, new AsyncCallback(Read_Callback), stateObj);
            }
            catch (Exception e)
            {
                logger.log(Level.WARNING, "BeginReceive: ", e.Message);
                // If the receive cannot be started, the socket is closed and E_SOCKET_CLOSED is
                // posted, just as when the link drops.
                socket.Close();
                MessageHandler.MsgSend(MessageType.E_SOCKET_CLOSED, this);
            }
        }

        // receiver callback function
        private static void Read_Callback(IAsyncResult ar)
        {
            logger.log(Level.FINE, "Read_Callback");
            // Hands the bytes to OnReceiveData before re-arming, so one chunk is fully parsed
            // before the next receive starts. A zero-byte read means the peer closed. That case
            // and any exception close the socket and post E_SOCKET_CLOSED, which ends the read
            // loop.
            StateObject stateObj = (StateObject)ar.AsyncState;
            Socket workSocket = stateObj.workSocket;

            try
            {
                int read = workSocket.EndReceive(ar);
                if (read > 0)
                {
                    stateObj.handler.OnReceiveData(stateObj.buffer, read);
                    stateObj.handler.BeginReceive();
                }
                else
                {
                    logger.log(Level.WARNING, "Read_Callback: ", "read <= 0");
                    workSocket.Close();
                    MessageHandler.MsgSend(MessageType.E_SOCKET_CLOSED, stateObj.handler);
                }
            }
            catch (Exception e)
            {
                logger.log(Level.WARNING, "Read_Callback: ", e.Message);
                try
                {
                    workSocket.Close();
                }
                catch { }
                
                MessageHandler.MsgSend(MessageType.E_SOCKET_CLOSED, stateObj.handler);
            }
        }

        protected int DisConnect(Message msg)
        {
            // No event is posted here. The pending receive then ends, and Read_Callback posts
            // E_SOCKET_CLOSED, either from a zero-byte read or from its exception path.
            // S_DISCONNECTING waits for that event.
            socket.Shutdown(SocketShutdown.Both);
            socket.Close();
            return 1;
        }

        protected int CloseSocket(Message msg)
        {
            // Same steps as DisConnect. It runs from S_DISCONNECTING on E_ERROR, before the state
            // returns to S_OPEN.
            socket.Shutdown(SocketShutdown.Both);
            socket.Close();
            return 1;
        }

        protected int SocketClosed(Message msg)
        {
            // Resets the parser so a partial frame from the closed connection is not continued by
            // the next one, then raises OnDisconnected.
            readState = 0;
            m_isConnected = false;
            if (OnDisconnected != null)
            {
                OnDisconnected();
            }
            return 1;
        }

        protected int SocketOpenFailed(Message msg)
        {
            // Same parser reset as SocketClosed, but raises OnConnectFailed with 1.
            readState = 0;
            m_isConnected = false;
            if (OnConnectFailed != null)
            {
                OnConnectFailed(1);
            }
            return 1;
        }
        protected int SocketOpen(Message msg)
        {
            // Sets the flag read by isConnected before raising OnConnected.
            m_isConnected = true;
            if (OnConnected != null)
            {
                OnConnected();
            }
            return 1;
        }

        protected void SendNextSendMsg()
        {
            GalteDexMsgData galtedexMsgDataActual = null;

            // Peeks rather than dequeues. The head stays in the queue until SendDataCallback, or a
            // failed BeginSend, calls RemoveOldAndSendNextSendMsg.
            sendQueueMutex.WaitOne();
            if (galtedexMsgQueue.Count > 0)
            {
                // Take a look at the first item.
                galtedexMsgDataActual = galtedexMsgQueue.Peek();
            }
            else
            {
                sendQueueMutex.ReleaseMutex();
                return;
            }
            sendQueueMutex.ReleaseMutex();
            if (galtedexMsgDataActual == null)
            {
                return;
            }
            this.SendGalteDexMsg(galtedexMsgDataActual);
        }

        protected void RemoveOldAndSendNextSendMsg()
        {
            GalteDexMsgData galtedexMsgDataActual = null;

            // Drops the message whose send just ended, then starts the next one if any. Dequeue
            // and peek happen under one hold of the mutex, so a concurrent SendMessage sees either
            // the queue before the drop or after it, and never starts a second send while one is
            // running.
            sendQueueMutex.WaitOne();
            if (galtedexMsgQueue.Count > 0)
            {
                // Remove the first item.
                galtedexMsgDataActual = galtedexMsgQueue.Dequeue();
                galtedexMsgDataActual = null; //delete it
            }
            else
            {
                sendQueueMutex.ReleaseMutex();
                return;
            }
            if (galtedexMsgQueue.Count > 0)
            {
                // Take a look at the first item.
                galtedexMsgDataActual = galtedexMsgQueue.Peek();
            }
            else
            {
                sendQueueMutex.ReleaseMutex();
                return;
            }
            sendQueueMutex.ReleaseMutex();

            if (galtedexMsgDataActual == null)
            {
                return;
            }

            SendGalteDexMsg(galtedexMsgDataActual);
        }

        protected bool SendGalteDexMsg(GalteDexMsgData galtedexMsgDataActual)
        {
            byte[] sendBytes;
            try
            {
                // Frame layout: five magic bytes, the transport version, two length bytes with the
                // high byte first, the channel byte, then the payload. The length counts the
                // channel byte plus the payload. Example: a 300-byte payload gives length 301, so
                // byte 7 is 301 % 256 = 45, byte 6 is 301 / 256 = 1, and the frame is 309 bytes.
                int packageLength = galtedexMsgDataActual.message.Length + 1;
                sendBytes = new byte[8 + galtedexMsgDataActual.message.Length + 1]; // Magic + transportversion + length + protocol + msg
                // sendBytes is filled with zeros when created

                // Magic
                sendBytes[0] = (byte)'S';     //Magic char 1
                sendBytes[1] = (byte)'I';     //Magic char 2
                sendBytes[2] = (byte)'X';     //Magic char 3
                sendBytes[3] = (byte)'m';     //Magic char 4
                sendBytes[4] = (byte)'l';     //Magic char 5
                sendBytes[5] = m_TransportLayerVersion;     //Version of transport layer

                sendBytes[7] = (byte)(packageLength % 256);

                packageLength = packageLength / 256;
                sendBytes[6] = (byte)(packageLength % 256);

                sendBytes[8] = (byte)galtedexMsgDataActual.prot;
                galtedexMsgDataActual.message.CopyTo(sendBytes, 9);

                // If BeginSend throws, this message is dropped and the next queued one is tried.
                // An exception earlier in the method returns false and leaves the message at the
                // head of the queue.
                try
                {
                    logger.log(Level.FINE, "socket.BeginSend");
                    // Create the state object.
                    StateObject state = new StateObject();
                    state.workSocket = socket;
                    state.handler = this;
                    socket.BeginSend(sendBytes, 0, sendBytes.Length, 0, new AsyncCallback(SendDataCallback), state);
                    return true;
                }
                catch (Exception e)
                {
                    logger.log(Level.SEVERE, "SendData failed", e);
                    RemoveOldAndSendNextSendMsg();
                    return false;
                }

            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "SendData failed", e);
                return false;
            }
        }

        private static void SendDataCallback(IAsyncResult result)
        {
            logger.log(Level.FINE, "SendDataCallback");
            // A normal completion and an exception both remove the head and start the next
            // message. Only a send that reports not completed posts E_ERROR instead and leaves the
            // queue as it is.
            StateObject state = (StateObject)result.AsyncState;
            try
            {
                state.workSocket.EndSend(result);
                if (result.IsCompleted)
                {
                    state.handler.RemoveOldAndSendNextSendMsg();
                }
                else
                {
                    MessageHandler.MsgSend(new Message(MessageType.E_ERROR), state.handler);
                }
            } 
            catch (Exception e)
            {
                logger.log(Level.WARNING, "SendDataCallback: ", e.Message);
                state.handler.RemoveOldAndSendNextSendMsg();
            }
        }

        public void OnReceiveData(byte[] input, int len)
        {
            // readState advances once per byte in the loop header, so each case handles exactly
            // one byte. The magic bytes are only stored here, not compared.
            for (int i = 0; i < len; readState++, i++)
            {
                switch (readState)
                {
                    case 0:
                        magic[0] = input[i];
                        break;
                    case 1:
                        magic[1] = input[i];
                        break;
                    case 2:
                        magic[2] = input[i];
                        break;
                    case 3:
                        magic[3] = input[i];
                        break;
                    case 4:
                        magic[4] = input[i];
                        break;
                    case 5:
                        // magic[5] is cleared, and the version byte itself is not stored. The
                        // version changes only when it is 0 and the byte is 2.
                        magic[5] = 0;
                        if (input[i] == m_TransportLayerVersion || m_TransportLayerVersion != 0 || input[i] != 2)
                        {
                        }
                        else
                        {//per default: Version 2
                            m_TransportLayerVersion = 2;
                        }
                        break;
                    case 6:
                        // The length arrives high byte first, matching SendGalteDexMsg.
                        readLength = 256 * input[i];
                        break;
                    case 7:
                        readLength = readLength + input[i];
                        break;
                    case 8:
                        receiveChannel = input[i];
                        // The length includes the channel byte, so one is subtracted to size the
                        // payload buffer. Example: length bytes 1 and 45 give 301, and after the
                        // channel byte a 300-byte buffer is made.
                        readLength -= 1;
                        buffer = new byte[readLength];
                        break;
                    default:
                        int j = readState - 9;
                        buffer[j] = input[i];
                        // At the last payload byte, MessageReceived is raised with the channel and
                        // the buffer. readState is set to -1 so that the loop's increment makes it
                        // 0 for the next frame's first magic byte, which may be in the same chunk.
                        if (j >= readLength - 1)
                        {
                            if (MessageReceived != null)
                            {
                                MessageReceived(new GalteDexMsgData(receiveChannel, buffer));
                            }
                            // A new array is made for each frame when the channel byte is read, so
                            // the buffer handed to listeners is not written again.
                            buffer = null;
                            readState = -1;
                            readLength = 0;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Evaluates event descending from OnMessage()
        /// </summary>
        public bool OnEventSm(MessageType smevent, Message msg)
        {
            // Dispatches on the current state, then on the event. Each handled pair runs handler
            // steps through ProcessHandler and stops with false if one returns 0 or below. It then
            // changes state through SetStateSm, whose exit and entry steps do the real work, such
            // as connecting or broadcasting. Unhandled pairs fall to the end and return false.
            smLogBuf = String.Format("event {0}: {1} -> ", Message.Name(smevent), StateName(state));
            smLog += smLogBuf;
            int retVal;
            switch (state)
            {
                // E_CONNECT is accepted without action and every other event returns false, so
                // nothing here leads out of this state.
                case StateType.S_SERIAL_CLOSED:
                    switch (smevent)
                    {
                        case MessageType.E_CONNECT:
                            return true;
                    };
                    break;
                case StateType.S_LISTEN:
                    switch (smevent)
                    {
                        case MessageType.E_SOCKET_OPEN:
                            if ((retVal = ProcessHandler(HandlerType.eSocketOpen, msg)) <= 0)
                                return false;
                            this.SetStateSm(StateType.S_OPEN);
                            return true;
                        case MessageType.E_TIMER:
                            if ((retVal = ProcessHandler(HandlerType.eSendBroadcastIfSet, msg)) <= 0)
                                return false;
                            if ((retVal = ProcessHandler(HandlerType.eStartBroadcastTimer, msg)) <= 0)
                                return false;
                            return true;
                        // A TerminalInfo reply has set the target address. Moving to S_OPENING
                        // connects to it, and leaving S_LISTEN clears its timer.
                        case MessageType.P_M_UDP_DATA:
                            this.SetStateSm(StateType.S_OPENING);
                            return true;
                        case MessageType.E_CONNECT:
                            // bei diesem event nach sendbroadcast auf connect_listen wechseln
                            this.SetStateSm(StateType.S_CONNECT_LISTEN);
                            return true;
                        case MessageType.E_REQUEST:
                        case MessageType.E_DISCONNECT:
                            break;
                    }
                    break;
                case StateType.S_CONNECT_LISTEN:
                    switch (smevent)
                    {
                        case MessageType.E_SOCKET_OPEN:
                            if ((retVal = ProcessHandler(HandlerType.eSocketOpen, msg)) <= 0)
                                return false;
                            this.SetStateSm(StateType.S_OPEN);
                            return true;
                         case MessageType.E_TIMER: 
                            // The timer is restarted before sending, so the counter is increased
                            // first and SendBroadcastIfSet sees the new count.
                            if ((retVal = ProcessHandler(HandlerType.eStartBroadcastTimer, msg)) <= 0)
                                return false;
                            if ((retVal = ProcessHandler(HandlerType.eSendBroadcastIfSet, msg)) <= 0)
                                return false;
                            return true;
                        case MessageType.P_M_UDP_DATA: 
                            this.SetStateSm(StateType.S_OPENING);
                            return true;
                        // Posted by SendBroadcastIfSet once the counter reaches 4. It raises
                        // OnConnectFailed, and in broadcast mode it falls back to the slower
                        // S_LISTEN.
                        case MessageType.E_SOCKET_CLOSED: 
							if ((retVal = ProcessHandler(HandlerType.eSocketOpenFailed, msg)) <= 0)
								return false;
							if ((retVal = ProcessHandler(HandlerType.eEvalSocketMode, msg)) <= 0)
								return false;
                            if (retVal == 1) { this.SetStateSm(StateType.S_SERIAL_CLOSED); return true; }
                            if (retVal == 2) { this.SetStateSm(StateType.S_DISCONNECTED); return true; }
                            if (retVal == 3) { this.SetStateSm(StateType.S_LISTEN); return true; }
                            if (retVal == 4) { this.SetStateSm(StateType.S_LISTEN); return true; }
                            this.SetStateSm(StateType.S_SERIAL_CLOSED);
                            return true;
                        case MessageType.E_SOCKET_OPEN_FAILED:
                        case MessageType.P_M_DATA:
                            break;
                    }
                    break;
                case StateType.S_IDLE:
                    switch (smevent)
                    {
                        case MessageType.E_CONNECT:
                            // Fixed IP (2) and any other mode (1) connect at once through
                            // S_OPENING. Broadcast (4) starts the fast search in S_CONNECT_LISTEN.
                            if ((retVal = ProcessHandler(HandlerType.eEvalSocketMode, msg)) <= 0)
                                return false;
                            if (retVal == 1) { this.SetStateSm(StateType.S_OPENING); return true; }
                            if (retVal == 2) { this.SetStateSm(StateType.S_OPENING); return true; }
                            if (retVal == 3) { this.SetStateSm(StateType.S_CONNECT_LISTEN); return true; }
                            if (retVal == 4) { this.SetStateSm(StateType.S_CONNECT_LISTEN); return true; }
                            this.SetStateSm(StateType.S_OPENING);
                            return true;
                        case MessageType.E_DISCONNECT:
                            return true;
                    };
                    break;
                case StateType.S_DISCONNECTED:
                    switch (smevent)
                    {
                        // The 10-second retry timer set on entry has fired, so a new connect to
                        // the stored address is tried.
                        case MessageType.E_TIMER:
                            this.SetStateSm(StateType.S_OPENING);
                            return true;
                        case MessageType.E_CONNECT:
                            this.SetStateSm(StateType.S_OPENING);
                            return true;
                        case MessageType.E_SOCKET_CLOSED:
                            return true;
                        case MessageType.E_DISCONNECT:
                            this.SetStateSm(StateType.S_IDLE);
                            return true;
                        case MessageType.P_M_UDP_DATA:
                            this.SetStateSm(StateType.S_OPENING);
                            return true;
                    }
                    break;
                case StateType.S_OPENING:
                    switch (smevent)
                    {
                        case MessageType.E_SOCKET_OPEN:
                            if ((retVal = ProcessHandler(HandlerType.eSocketOpen, msg)) <= 0)
                                return false;
                            this.SetStateSm(StateType.S_OPEN);
                            return true;
                        case MessageType.E_SOCKET_CLOSED:
                            // Failed connect: OnConnectFailed is raised. Then fixed IP waits in
                            // S_DISCONNECTED for the retry timer, and broadcast goes back to
                            // S_LISTEN to find the terminal again.
                            if ((retVal = ProcessHandler(HandlerType.eSocketOpenFailed, msg)) <= 0)
                                return false;
                            if ((retVal = ProcessHandler(HandlerType.eEvalSocketMode, msg)) <= 0)
                                return false;
                            if (retVal == 1) { this.SetStateSm(StateType.S_SERIAL_CLOSED); return true; }
                            if (retVal == 2) { this.SetStateSm(StateType.S_DISCONNECTED); return true; }
                            if (retVal == 3) { this.SetStateSm(StateType.S_LISTEN); return true; }
                            if (retVal == 4) { this.SetStateSm(StateType.S_LISTEN); return true; }
                            this.SetStateSm(StateType.S_SERIAL_CLOSED);
                            return true;
                    }
                    break;
                case StateType.S_OPEN:
                    switch (smevent)
                    {
                        case MessageType.E_DISCONNECT:
                            // Only shuts the socket down. OnDisconnected is raised later, when
                            // Read_Callback's E_SOCKET_CLOSED reaches S_DISCONNECTING.
                            if ((retVal = ProcessHandler(HandlerType.eDisConnect, msg)) <= 0)
                                return false;
                            this.SetStateSm(StateType.S_DISCONNECTING);
                            return true;
                        case MessageType.E_SOCKET_CLOSED:
                            // Connection lost without a request: OnDisconnected is raised, then
                            // the same retry paths as for a failed connect are taken.
                            if ((retVal = ProcessHandler(HandlerType.eSocketClosed, msg)) <= 0)
                                return false;
                            if ((retVal = ProcessHandler(HandlerType.eEvalSocketMode, msg)) <= 0)
                                return false;
                            if (retVal == 1) { this.SetStateSm(StateType.S_SERIAL_CLOSED); return true; }
                            if (retVal == 2) { this.SetStateSm(StateType.S_DISCONNECTED); return true; }
                            if (retVal == 3) { this.SetStateSm(StateType.S_LISTEN); return true; }
                            if (retVal == 4) { this.SetStateSm(StateType.S_LISTEN); return true; }
                            this.SetStateSm(StateType.S_SERIAL_CLOSED);
                            return true;
                    }
                    break;
                case StateType.S_DISCONNECTING:
                    switch (smevent)
                    {
                        case MessageType.E_CONNECT:
                            // connect again once the socket being closed is closed
                            connectAfterClose = true;
                            return true;
                        case MessageType.E_ERROR:
                            // In this class only SendDataCallback posts E_ERROR. Here the socket
                            // is closed again and the state returns to S_OPEN.
                            if ((retVal = ProcessHandler(HandlerType.eCloseSocket, msg)) <= 0)
								return false;
                            this.SetStateSm(StateType.S_OPEN);
							return true;
						case MessageType.E_SOCKET_CLOSED:
							// The flag is cleared before posting, so one close yields a single
							// E_CONNECT. For fixed IP and broadcast the state reached below is
							// S_IDLE, where E_CONNECT starts a new connection.
							if (connectAfterClose)
							{
								connectAfterClose = false;
								MessageHandler.MsgSend(MessageType.E_CONNECT, this);
							}
							if ((retVal = ProcessHandler(HandlerType.eSocketClosed, msg)) <= 0)
								return false;
							if ((retVal = ProcessHandler(HandlerType.eEvalSocketMode, msg)) <= 0)
								return false;
							// Unlike the other close paths, a requested disconnect settles in
							// S_IDLE rather than in a retry or listen state.
							if (retVal == 1) { this.SetStateSm(StateType.S_SERIAL_CLOSED); return true; }
							if (retVal == 2) { this.SetStateSm(StateType.S_IDLE); return true; }
							if (retVal == 3) { this.SetStateSm(StateType.S_IDLE); return true; }
							if (retVal == 4) { this.SetStateSm(StateType.S_IDLE); return true; }
							this.SetStateSm(StateType.S_SERIAL_CLOSED);
							return true;
                    }
                    break;
            }
            return false;
        }

        public static string StateName(StateType s)
        {
            // INVALID_STATE, and any other value without a case, gives "(unknown)".
            switch (s)
            {
                case StateType.S_SERIAL_CLOSED: return "S_SERIAL_CLOSED";
                case StateType.S_LISTEN: return "S_LISTEN";
                case StateType.S_CONNECT_LISTEN: return "S_CONNECT_LISTEN";
                case StateType.S_IDLE: return "S_IDLE";
                case StateType.S_DISCONNECTED: return "S_DISCONNECTED";
                case StateType.S_OPENING: return "S_OPENING";
                case StateType.S_OPEN: return "S_OPEN";
                case StateType.S_DISCONNECTING: return "S_DISCONNECTING";
                default: return "(unknown)";
            }
        }

        private int ProcessHandler(HandlerType s, Message msg)
        {
            // Runs one step and appends its name and return value to smLog. An unknown handler
            // yields 0, which callers treat as a failure.
            string handlerString;
            int retVal;
            switch (s)
            {
                case HandlerType.ePrepareBroadcast:
                    handlerString = "PrepareBroadcast";
                    retVal = this.PrepareBroadcast(msg);
                    break;
                case HandlerType.eStartListen:
                    handlerString = "StartListen";
                    retVal = this.StartListen(msg);
                    break;
                case HandlerType.eSendBroadcastIfSet:
                    handlerString = "SendBroadcastIfSet";
                    retVal = this.SendBroadcastIfSet(msg); ;
                    break;
                case HandlerType.eStartBroadcastTimer:
                    handlerString = "StartBroadcastTimer";
                    retVal = this.StartBroadcastTimer(msg);
                    break;
                case HandlerType.eStopTimer:
                    handlerString = "StopTimer";
                    retVal = StopTimer(msg);
                    break;
                case HandlerType.eSocketOpen:
                    handlerString = "SocketOpen";
                    retVal = this.SocketOpen(msg);
                    break;
                case HandlerType.eSocketOpenFailed:
                    handlerString = "SocketOpenFailed";
                    retVal = this.SocketOpenFailed(msg);
                    break;
                case HandlerType.eEvalSocketMode:
                    handlerString = "EvalSocketMode";
                    retVal = EvalSocketMode(msg);
                    break;
                case HandlerType.eConnect:
                    handlerString = "Connect";
                    retVal = Connect(msg);
                    break;
                case HandlerType.eDisConnect:
                    handlerString = "DisConnect";
                    retVal = DisConnect(msg);
                    break;
                case HandlerType.eSocketClosed:
                    handlerString = "SocketClosed";
                    retVal = this.SocketClosed(msg);
                    break;
                case HandlerType.eCloseSocket:
                    handlerString = "CloseSocket";
                    retVal = CloseSocket(msg);
                    break;
                default:
                    handlerString = "(unknown)";
                    retVal = 0;
                    break;
            }
            smLogBuf = String.Format(" {0}({1})", handlerString, retVal);
            smLog += smLogBuf;
            return retVal;
        }

        private void SetStateSm(StateType s)
        {
            // A transition to the current state does nothing, so exit and entry steps run only on
            // a real change. Exit steps clear the timer, then the state is assigned before the
            // entry steps run, and StartBroadcastTimer depends on that to pick its interval. Entry
            // step results never stop the transition.
            if (state == s)
                return;
            smLogBuf = String.Format(" -> {0} ", SocketCommEndpoint.StateName(s));

            smLog += smLogBuf;
            int retVal;

            switch (state)
            {
                case StateType.S_LISTEN:
                    // None of the exit or entry handlers called here read their message argument,
                    // so msg0 is only passed along.
                    retVal = this.ProcessHandler(HandlerType.eStopTimer, msg0);
                    break;
                case StateType.S_CONNECT_LISTEN:
                    retVal = this.ProcessHandler(HandlerType.eStopTimer, msg0);
                    break;
                case StateType.S_DISCONNECTED:
                    retVal = this.ProcessHandler(HandlerType.eStopTimer, msg0);
                    break;
            }

            state = s;
            retVal = 1; // default
            switch (s)
            {
                case StateType.S_LISTEN:
                    // Order matters: the addresses are rebuilt and the counter reset before the
                    // first request is sent, and the timer is started last, after that send.
                    retVal = this.ProcessHandler(HandlerType.ePrepareBroadcast, msg0);
                    retVal = this.ProcessHandler(HandlerType.eStartListen, msg0);
                       retVal = this.ProcessHandler(HandlerType.eSendBroadcastIfSet, msg0);
                    retVal = this.ProcessHandler(HandlerType.eStartBroadcastTimer, msg0);
                    break;
                case StateType.S_CONNECT_LISTEN:
                    retVal = this.ProcessHandler(HandlerType.ePrepareBroadcast, msg0);
                    retVal = this.ProcessHandler(HandlerType.eStartListen, msg0);
                    retVal = this.ProcessHandler(HandlerType.eSendBroadcastIfSet, msg0);
                    retVal = this.ProcessHandler(HandlerType.eStartBroadcastTimer, msg0);
                    break;
                case StateType.S_DISCONNECTED:
                    // Sets the 10000 ms retry timer, because the state is not S_CONNECT_LISTEN.
                    retVal = this.ProcessHandler(HandlerType.eStartBroadcastTimer, msg0);
                    break;
                case StateType.S_OPENING:
                    // Connecting is the entry step, so every route into S_OPENING, including
                    // P_M_UDP_DATA and the retry timer, starts a new socket.
                    retVal = this.ProcessHandler(HandlerType.eConnect, msg0);
                    break;
            }

            // retVal holds only the last entry step's result, or 1 when the new state has no entry
            // step.
            if (retVal > 0)
            {
                smIdleLogFlag = 0;
            }
        }
    }
}
