namespace SOLVEFEN.TimApi.Utility
{
    /// <summary>
    /// The interface can be used to send messages to a message target.
    /// </summary>
    /// <see cref="SOLVEFEN.TimApi.Utility.Message"/>
    /// <see cref="SOLVEFEN.TimApi.Utility.TimeoutMessage"/>
    public interface MessageTarget
    {
        /// <summary>
        /// Send a message.
        /// </summary>
        /// <param name="msg">The message to send - must be a structure class.</param>
        /// <returns>true, if the message was handled; otherwise false.</returns>
        bool OnMessage(Message msg);

        /// <summary>
        /// Gets the class name.
        /// </summary>
        string GetClassName();

        /// <summary>
        /// Gets the state name.
        /// </summary>
        string GetStateName();
    }
}
