namespace SOLVEFEN.TimApi.Utility
{
    /// <summary>
    /// Contains all possible message types.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// States the type of a message is not correctly defined.
        /// </summary>
        M_INVALID = 0,
        /// <summary>
        /// States as the starting event.
        /// </summary>
        E_START,
        /// <summary>
        /// States the type of error.
        /// </summary>
        E_ERROR,
        /// <summary>
        /// States a Timer as caused event.
        /// </summary>
        E_TIMER,
        /// <summary>
        /// States a request as caused event.
        /// </summary>
        E_REQUEST,
        /// <summary>
        /// States the connect event.
        /// </summary>
        E_CONNECT,
        /// <summary>
        /// States the disconnect event.
        /// </summary>
        E_DISCONNECT,
        /// <summary>
        /// States the open event of the socket connection object.
        /// </summary>
        E_SOCKET_OPEN,
        /// <summary>
        /// States the error of the socket connection.
        /// </summary>
        E_SOCKET_OPEN_FAILED,
        /// <summary>
        /// States the close event of the socket connection object.
        /// </summary>
        E_SOCKET_CLOSED,
        /// <summary>
        /// States a tim message packet.
        /// </summary>
        P_M_DATA,
        /// <summary>
        /// States a tim UDP message packet.
        /// </summary>
        P_M_UDP_DATA,
        /// <summary>
        /// States the send next message event of the socket connection.
        /// </summary>
        E_SEND_NEXT_MSG,
        /// <summary>
        /// States the send message finished event of the socket connection.
        /// </summary>
        E_SEND_MSG_FINISHED,
        /// <summary>
        /// States the timeout event of the tasks timer.
        /// </summary>
        TimerTaskTimeout,
        /// <summary>
        /// States the timeout event of the keep alive timer.
        /// </summary>
        TimerKeepAliveDisconnect,
        /// <summary>
        /// States the periodic event of the keep alive timer.
        /// </summary>
        TimerKeepAliveCheck
    }
}
