/*
 * Formats log messages into fixed-width text lines and appends them to a per-day file through one
 * background thread. Instances obtained from getLogger filter calls by their own level, build a
 * LogRecord and pass it to the static doLog, which lays out the columns and enqueues the line.
 * Init must start the print thread; only that thread drains the synchronized queue into
 * PrintToFile, which opens, writes and closes the file for each line. Per-module levels live in a
 * static table that SetLevel also pushes to every existing logger with a matching name.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;

namespace SOLVEFEN.TimApi.Utility.Logger
{ 
    public class Logger
    {
        /// <summary>
        /// Key into the static levels table; SetLevel matches loggers by this exact string.
        /// </summary>
        private string m_Name;
	    private Level m_LogLevel = Level.INFO;
	    /// <summary>
	    /// Set by each entering call and reused as the class column for later log calls that carry
	    /// no class of their own.
	    /// </summary>
	    private string m_SourceClass;
		/// <summary>
		/// Bytes shown per hex dump line.
		/// </summary>
		private const int TRACE_WIDTH = 16;

	    /// <summary>
	    /// Default level for each known module name; a logger whose name is not here starts at
	    /// INFO.
	    /// </summary>
	    private static Dictionary<string, Level> levels = new Dictionary<string, Level>();

        /// <summary>
        /// Every logger ever returned by getLogger, so SetLevel can retune live instances; entries
        /// are never removed.
        /// </summary>
        private static List<Logger> loggerList = new List<Logger>();

	    /// <summary>
	    /// Reads the module's level once at creation; later SetLevel calls update it through
	    /// loggerList.
	    /// </summary>
	    private Logger(string name) 
	    {
		    this.m_Name = name;
		    if (Logger.levels.ContainsKey(this.m_Name)) {
                this.m_LogLevel = Logger.levels[this.m_Name];
		    } else {
			    this.m_LogLevel = Level.INFO;
		    }
	    }

        static String hextab = "0123456789ABCDEF";
        /// <summary>
        /// Blank template for one hex dump line: 4 leading spaces, 16 hex triples, then the
        /// 16-character text column, 69 characters in all.
        /// </summary>
        static String buf1 = new string(' ', 69);

        static Logger()
        {
            Logger.levels.Add("TimApi.Comm", Level.INFO);
            Logger.levels.Add("TimApi.StateMachine", Level.FINE);
            Logger.levels.Add("TimApi.Terminal", Level.FINEST);
            Logger.levels.Add("TimApi.Backend", Level.INFO);
            Logger.levels.Add("TimApi.Message", Level.INFO);
        }

        /// <summary>
        /// Only modules already in the levels table are changed; for an unknown module the call
        /// does nothing, even for loggers that carry that name. An unrecognised level string
        /// becomes INFO.
        /// </summary>
        public static void SetLevel(string module, string sNewLevel) {
            Level newLevel = LevelFromString(sNewLevel);

            if (Logger.levels.ContainsKey(module)) {
                Logger.levels.Remove(module);
                Logger.levels.Add(module, newLevel);
                foreach (Logger l in Logger.loggerList) {
                    if (l.m_Name == module) { 
                        l.setLevel(newLevel);
                    }
                }
            }
        }

	    /// <summary>
	    /// Exact, case-sensitive match; any other text, including null, yields INFO.
	    /// </summary>
	    private static Level LevelFromString(string s) 
	    {
		    if (s == "FINEST") {
			    return Level.FINEST;
		    } else if (s == "FINER") {
			    return Level.FINER;
		    } else if (s == "FINE") {
			    return Level.FINE;
		    } else if (s == "INFO"){
			    return Level.INFO;
		    } else if (s == "WARNING") {
			    return Level.WARNING;
		    } else if (s == "SEVERE") {
			    return Level.SEVERE;
		    } else if (s == "OFF") {
			    return Level.OFF;
		    }
		    return Level.INFO;
	    }

	    /// <summary>
	    /// Each call builds a new instance, even for a name already in use, and registers it in
	    /// loggerList.
	    /// </summary>
	    public static Logger getLogger(string name) 
	    {
		    Logger l = new Logger(name);
            Logger.loggerList.Add(l);
		    return l;
	    }

	    public void setLevel(Level newLevel) 
	    {
		    this.m_LogLevel = newLevel;
	    }

	    /// <summary>
	    /// Passes when the requested level is at or above this logger's threshold by Level's
	    /// ordering, and never when the threshold is OFF.
	    /// </summary>
	    public bool isLoggable(Level level) 
	    {
		    if (level >= this.m_LogLevel && this.m_LogLevel != Level.OFF) {
			    return true;
		    }
		    return false;
	    }

        /// <summary>
        /// The class is remembered before the level check, so later log calls use it even when this
        /// entry line is filtered out.
        /// </summary>
        public void entering(string sourceClass, string sourceMethod)
        {
            this.m_SourceClass = sourceClass;
		    if (!isLoggable(Level.FINE)) {
			    return;
		    }

		    // At exactly FINE the entry line has no message text; at finer thresholds it reads
		    // ENTRY.
		    if (this.m_LogLevel == Level.FINE) {
			    this.logp(Level.FINE, sourceClass, sourceMethod, null);
		    } else {
			    this.logp(Level.FINE, sourceClass, sourceMethod, "ENTRY");
		    }
	    }

        /// <summary>
        /// Appends the parameter's ToString in braces, e.g. ENTRY {42}; a null parameter logs the
        /// bare entry line.
        /// </summary>
        public void entering(string sourceClass, string sourceMethod, object parameter)
        {
            try
            {
                this.m_SourceClass = sourceClass;
                if (!isLoggable(Level.FINE))
                {
                    return;
                }

                string msg = "";
                if (this.m_LogLevel != Level.FINE)
                {
                    msg = "ENTRY";
                }

                if (parameter == null)
                {
                    logp(Level.FINE, sourceClass, sourceMethod, msg);
                    return;
                }

                msg = msg + " {" + parameter.ToString() + "}";
                logp(Level.FINE, sourceClass, sourceMethod, msg);
            }
            catch (Exception e)
            {
                this.logp(Level.WARNING, sourceClass, sourceMethod, e.Message);
            }
        }

        /// <summary>
        /// Each non-null argument adds a braced item, so (1, null, "x") gives ENTRY {1} {x}. A null
        /// array logs nothing at all.
        /// </summary>
        public void entering(string sourceClass, string sourceMethod, params Object [] parameters)
        {
            try {
                this.m_SourceClass = sourceClass;

                if (!isLoggable(Level.FINE)) {
                    return;
                }

                string msg = "";
                if (this.m_LogLevel != Level.FINE) {
                    msg = "ENTRY";
                }

                if (parameters == null) {
                    return;
                }
                if (!isLoggable(Level.FINE)) {
                    return;
                }

                for (int i = 0; i < parameters.Length; i++) {
                    if (parameters [i] != null)
                    {
                        msg = msg + " {" + parameters[i].ToString() + "}";
                    }
                }

                logp(Level.FINE, sourceClass, sourceMethod, msg);
		    } catch(Exception e) {
			    this.logp(Level.WARNING, sourceClass, sourceMethod, e.Message);
		    }
	    }

        /// <summary>
        /// Exit lines use FINER, so they need a threshold one step finer than entry lines.
        /// </summary>
        public void exiting(string sourceClass, string sourceMethod)
        {
            if (!isLoggable(Level.FINER))
            {
                return;
            }
            logp(Level.FINER, sourceClass, sourceMethod, "RETURN");
        }

        public void exiting(string sourceClass, string sourceMethod, Object result)
        {
            if (!isLoggable(Level.FINER)) {
                return;
            }
            // The result is concatenated directly; a null result yields "RETURN ".
            logp(Level.FINER, sourceClass, sourceMethod, "RETURN " + result);
        }

        public void info(string msg)
        {
            this.log (Level.INFO, msg);
        }

        /// <summary>
        /// The class column comes from the last entering call on this logger, and the method column
        /// is left blank.
        /// </summary>
        public void log(Level level, string msg) 
        {
		    if (!isLoggable(level)) {
			    return;
		    }
		    LogRecord lr = new LogRecord(level, msg, this.m_SourceClass);
		    doLog(lr);
	    }

        /// <summary>
        /// The second string is stored as a single parameter and printed after the message,
        /// separated by three spaces.
        /// </summary>
        public void log(Level level, string msg, string msg1)
        {
            if (!isLoggable(level))
            {
                return;
            }
            LogRecord lr = new LogRecord(level, msg, this.m_SourceClass);
            lr.setParameters(msg1);
            doLog(lr);
        }

        public void log(Level level, string msg, string[] parameters)
        {
            if (!isLoggable(level))
            {
                return;
            }
            LogRecord lr = new LogRecord(level, msg, this.m_SourceClass);
            lr.setParameters(parameters);
            doLog (lr);
	    }

        /// <summary>
        /// The exception's full ToString, including its stack trace when present, becomes the one
        /// parameter.
        /// </summary>
        public void log(Level level, string msg, Exception thrown)
        {
            if (!isLoggable(level))
            {
                return;
            }
            LogRecord lr = new LogRecord(level, msg, this.m_SourceClass);
            lr.setParameters(thrown.ToString());
            doLog (lr);
        }

        /// <summary>
        /// Writes size bytes of data as a hex dump, one log line per 16 bytes, followed by an empty
        /// line. For size 20 that is one full line, one line with 4 bytes, then the blank line.
        /// </summary>
        public void log(Level level, byte [] data, int size) {
            if (!isLoggable(level)) {
                return;
            }

            if (size == 0)
            {
                return;
            }

            int linebase = 4;
            byte[] b;
            for (int i = 0; i < size; i += TRACE_WIDTH)
            {
                // A fresh copy of the blank template per line, so a short last line keeps spaces
                // in its unused columns.
                b = System.Text.Encoding.ASCII.GetBytes(Logger.buf1);
                int remaining = size - i;
                if (remaining > TRACE_WIDTH)
                {
                    remaining = TRACE_WIDTH;
                }

                // Byte j takes hex columns 4+3j and 5+3j; byte 0x41 gives "41" there and 'A' at
                // column 53+j in the text part.
                for (int j = 0; j < remaining; j++)
                {
                    byte v = data[i + j];
                    b[linebase + 3 * j + 0] = (byte)hextab[(v >> 4)];
                    b[linebase + 3 * j + 1] = (byte)hextab[(v % 16)];
                    // Puts a dash after the eighth byte to split the row into two groups of eight;
                    // it never fires after the sixteenth.
                    if ( j % 8 == 7 && j % TRACE_WIDTH != 15 ) {
                        b[linebase + 3 * j + 2] = (byte)'-';
                    }
                    // Only bytes 32 to 127 are shown as characters; all others appear as a dot.
                    b[linebase + 49+j] = 32 <= v && v < 128 ? v : (byte)'.';
                }
                this.log (level, System.Text.Encoding.ASCII.GetString(b));
            }
	        this.log(level, "");
        }

        /// <summary>
        /// Builds a record with an explicit method name; a null class falls back to the one stored
        /// by entering.
        /// </summary>
        private void logp(Level level, string sourceClass, string sourceMethod, string msg) 
        {
            try
            {
                LogRecord lr = new LogRecord(level, msg, this.m_SourceClass);
                if (sourceClass != null)
                {
                    lr.sourceClass = sourceClass;
                }
                else
                {
                    lr.sourceClass = this.m_SourceClass;
                }
                lr.sourceMethod = sourceMethod;

                Logger.doLog(lr);
            }
            catch (Exception e)
            {
                this.logp(Level.WARNING, sourceClass, sourceMethod, e.Message);
            }
	    }


        /// <summary>
        /// With an empty directory the file name is relative to the process's current directory.
        /// </summary>
        private static string sLogDir = "";
        /// <summary>
        /// Hour of the last file opening; 25 is above any real hour, so the next write recomputes
        /// the file name.
        /// </summary>
        private static int iLogHour = 25;
        /// <summary>
        /// Kept between writes so later lines reopen the same file without rebuilding the name.
        /// </summary>
        private static FileInfo fi = null;
        private static StreamWriter sw = null;

        /// <summary>
        /// Hands finished lines from any calling thread to the print thread.
        /// </summary>
        private static Queue printQueue = Queue.Synchronized(new Queue());

        private static Thread printThread = null;

        /// <summary>
        /// Volatile so the print thread sees the stop request set by Dispose.
        /// </summary>
        private static volatile bool printStop = false;

        /// <summary>
        /// Auto-reset, so several Set calls before one wait wake the thread once; the inner loop
        /// drains the whole queue, so no line is left behind.
        /// </summary>
        private static AutoResetEvent printSignal = new AutoResetEvent(false);

        /// <summary>
        /// Starts true, so the banner follows the first file opening even when that file already
        /// exists.
        /// </summary>
        private static bool printHeader = true;

        public static String LogDir
        {
            get
            {
                return Logger.sLogDir;
            }
            set
            {
                Logger.sLogDir = value;
                Logger.iLogHour = 25; // the next line opens the file of the day in the new directory
            }
        }

	    /// <summary>
	    /// Layout: level padded to 10, time HH:mm:ss.fff, two spaces, class column, method padded
	    /// to 31 plus a space, message, then each parameter after three spaces. Any exception while
	    /// formatting drops the line silently.
	    /// </summary>
	    internal static void doLog(LogRecord lr) 
	    {
		    try {
				StringBuilder buffer = new StringBuilder();

				buffer.Append(lr.m_Level.ToString().PadRight(10));
				buffer.Append(lr.m_dt.Hour.ToString("D2"));
				buffer.Append(":");
				buffer.Append(lr.m_dt.Minute.ToString("D2"));
				buffer.Append(":");
				buffer.Append(lr.m_dt.Second.ToString("D2"));
				buffer.Append(".");
				buffer.Append(lr.m_dt.Millisecond.ToString("D3"));
				buffer.Append("  ");

			    if (lr.sourceClass != null)
			    {
				    // Classes up to 40 characters are padded to 41 and followed by a space; longer
				    // ones are cut to 40.
				    if (lr.sourceClass.Length <= 40)
				    {
						buffer.Append(lr.sourceClass.PadRight(41));
				    }
				    else 
				    {
					    buffer.Append(lr.sourceClass.Substring(0, 40));
				    }
				    buffer.Append(" ");
                }
			    else
			    {
				    buffer.Append("                                         ");
			    }

			    if (lr.sourceMethod != null) {
					buffer.Append(lr.sourceMethod.PadRight(31) + " ");
			    } else {
				    buffer.Append("                               ");
			    }

			    if (lr.m_msg != null) {
				    buffer.Append(lr.m_msg);
			    }

			    if (lr.m_parameters != null) {
				    foreach (string p in lr.m_parameters) {
					    buffer.Append("   ");
					    buffer.Append(p);
				    }
			    }

                Logger.PrintS(buffer.ToString());
		    } catch {
		    }
	    }

        /// <summary>
        /// Calling again while a thread exists does nothing; until this runs, lines only pile up in
        /// the queue.
        /// </summary>
        public static void Init()
        {
            if (printThread != null)
            {
                return;
            }
            printStop = false;
            printThread = new Thread(PrintThreadProc);
            // Background, so the thread does not keep the process alive on its own.
            printThread.IsBackground = true;
            printThread.Priority = ThreadPriority.BelowNormal;
            printThread.Start();
        }

        /// <summary>
        /// Blocks until the print thread has written every queued line and closed the file; Init
        /// may then start a new thread.
        /// </summary>
        public static void Dispose()
        {
            if (printThread != null)
            {
                printStop = true;
                printSignal.Set();
                printThread.Join();
                printThread = null;
            }
        }

        private static void PrintS(string s)
        {
            printQueue.Enqueue(s);
            printSignal.Set();
        }

        /// <summary>
        /// Waits for a signal, writes all queued lines, then closes the file, repeating until
        /// printStop is set, after which it drains the queue one last time.
        /// </summary>
        public static void PrintThreadProc()
        {
            try
            {
                try 
                {
                    while (!printStop)
                    {
                        printSignal.WaitOne();

                        while (printQueue.Count > 0)
                        {
                            PrintToFile((string)printQueue.Dequeue());
                        }

                        FlushLogs();
                    }
                    while (printQueue.Count > 0)
                    {
                        PrintToFile((string)printQueue.Dequeue());
                    }
                    FlushLogs();
                }
                catch(ThreadAbortException)
                {
                    while (printQueue.Count > 0)
                    {
                        PrintToFile((string)printQueue.Dequeue());
                    }
                    FlushLogs();

                    return;
                }
                catch (Exception)
                {
                    Thread.ResetAbort();
                    return;
                }
            }
            catch (ThreadAbortException)
            {
                while (printQueue.Count > 0)
                {
                    PrintToFile((string)printQueue.Dequeue());
                }
                FlushLogs();
                Thread.ResetAbort();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The banner goes through the queue, so it is written after the line being printed when it
        /// was triggered.
        /// </summary>
        internal static void PrintHeader()
        {
            printHeader = false;
	
		    string a = Assembly.GetExecutingAssembly().GetName().Version.ToString();
	
		    PrintS("**************************************************");
		    PrintS("* TimApi dotNET Driver " + a + " *");
		    PrintS("**************************************************");

        }

        /// <summary>
        /// The writer is null after every flush, so each line reopens the file. The name is rebuilt
        /// when the hour has gone down since the last opening, which covers the first write, a
        /// directory change and midnight. A new file gets a Date line and re-enables the banner.
        /// Any IO error drops the line silently.
        /// </summary>
        public static void PrintToFile(string s)
        {
            try
            {
                if (sw == null)
                {
                    DateTime dt = System.DateTime.Now; 
				    if (dt.Hour < iLogHour)
				    {
					    if (sw != null)
					    {
						    FlushLogs();
					    }
	
					    string filename = "";

                        // File name pattern TimApi_yyyyMMdd.log, e.g. TimApi_20240102.log for the
                        // second of January 2024.
                        filename = Path.Combine(sLogDir, "TimApi_" + 
							dt.Year.ToString("D4") +
                            dt.Month.ToString("D2") + 
							dt.Day.ToString("D2") + ".log");

					    fi = new FileInfo(filename);
					    if (!fi.Exists)
					    {
						    sw = fi.AppendText();
                            printHeader = true;
                            sw.WriteLine("Date: " 
								+ dt.Year.ToString("D4") + "-"
								+ dt.Month.ToString("D2") + "-"
								+ dt.Day.ToString("D2"));
                            sw.Close();
					    }
				    }
				    // Recorded on every opening, so a later, smaller hour means the day has
				    // changed.
				    iLogHour = dt.Hour;

				    sw = fi.AppendText();

                    
    				
				    if (printHeader)
				    {
					    Logger.PrintHeader();
				    }
                }
				sw.WriteLine(s);
                // Closing after each line leaves the file closed between writes.
                FlushLogs();
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Sets the writer to null, which makes the next PrintToFile reopen the file.
        /// </summary>
        public static void FlushLogs()
        {
            if (sw != null)
            {
                sw.Flush();
					    sw.Close();  
				    sw = null;
            }
        }
    }

    /// <summary>
    /// One log entry: level, time taken at creation, message, optional parameters and source names,
    /// read by doLog.
    /// </summary>
    internal class LogRecord 
    {
	    internal Level m_Level;
        internal DateTime m_dt;
	    internal string m_msg;
	    internal string []m_parameters = null;
	    internal string sourceClass;
	    internal string sourceMethod;

	    internal LogRecord(Level level, string msg, string sourceClass) {
		    // Local time at construction, which is the time printed, not the time the line reaches
		    // the file.
		    this.m_dt = System.DateTime.Now;
		    this.m_Level = level;
		    this.m_msg = msg;
		    this.sourceClass = sourceClass;
	    }

	    /// <summary>
	    /// Stores the caller's array itself; later changes to it before the line is formatted show
	    /// up in the output.
	    /// </summary>
	    internal void setParameters(string[] parameters) {
		    this.m_parameters = parameters; 
	    }

	    internal void setParameters(string parameter) {
		    this.m_parameters = new string[] { parameter }; 
	    }
    }
}
