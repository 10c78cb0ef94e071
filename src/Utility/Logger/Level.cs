namespace SOLVEFEN.TimApi.Utility.Logger
{
    /// <summary>
    /// The logging level.
    /// </summary>
    public enum Level
    {
        /// <summary>
        /// Indicates that logging is turned off in general.
        /// </summary>
        OFF = 2000,
        /// <summary>
        /// Indicates a severe failure that will prevent normal program execution.
        /// </summary>
        SEVERE = 1000,
        /// <summary>
        /// Indicates a potential problem that should be looked at.
        /// </summary>
        WARNING = 900,
        /// <summary>
        /// Indicates an informational status message.
        /// </summary>
        INFO = 800,
        /// <summary>
        /// Indicates infomational config messages.
        /// </summary>
        CONFIG = 700,
        /// <summary>
        /// Detail levels below CONFIG. The value falls as detail rises, so FINE (500) ranks above
        /// FINEST (300).
        /// </summary>
        FINE = 500,
        /// <summary>
        /// Steps of 100 leave room for custom levels, for example 450 between FINE and FINER.
        /// </summary>
        FINER = 400,
        FINEST = 300,
        /// <summary>
        /// Indicates that the logger logs all messages. 
        /// If you define your own level, make sure you use a value between those used in ALL and OFF
        /// </summary>
        ALL = 0
    }
}
