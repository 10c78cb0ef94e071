/*
 * Runs one background loop that delivers queued Message objects to their MessageTarget and turns
 * delayed timer requests into messages. Senders add to the queue under mutexMsg and set an
 * AutoResetEvent. Timers sit in a list sorted by due time under mutexTimer. The thread started by
 * MessageHandlerInit calls DoWork, which fires due timers, empties the queue through OnMessage,
 * and returns how long to sleep before the next timer.
 */
using System;
using System.Threading;
using System.Collections.Generic;


namespace SOLVEFEN.TimApi.Utility
{
  public class Message
  {
    public MessageType type;
    public MessageTarget mt;
    public Object data;

    public Message(MessageType atype)
    {
      type = atype;
    }

    public Message()
    {
    }

    public static string Name(MessageType type)
    {
      return type.ToString();
    }
  }

  public class MessageHandler
  {
    public static string LOGGER_NAME = "TimApi.Message";
    public static string CLASS_NAME = "MessageHandler";
    static Logger.Logger logger = Logger.Logger.getLogger(LOGGER_NAME);
    private static bool isAborted = false;
    private static Thread messageThread;
    static AutoResetEvent sendMessageSignal; // signalled after sending a message

    private struct TimerRequest
    {
      public DateTime toRaise;
      public MessageType mtype;
      public MessageTarget mt;
    }

    /// <summary>
    /// Kept sorted by toRaise, earliest first, so index 0 is the next timer to fire; SetTimer keeps
    /// at most one entry per target and message type.
    /// </summary>
    private static List<TimerRequest> TimerList = new List<TimerRequest>();

    static Mutex mutexMsg = new Mutex();
    static Mutex mutexTimer = new Mutex();
    static Mutex mutexSend = new Mutex();

    static Queue<Message> MsgQueue = new Queue<Message>();

    public static void MessageHandlerInit()
    {
      // A null event means no worker exists yet, so repeated calls start only one thread.
      if(sendMessageSignal == null)
      {
        logger.entering(CLASS_NAME, "<constructor>");
        sendMessageSignal = new AutoResetEvent(false); // initial state: not-signalled
        messageThread = new Thread(new ThreadStart(MessageThreadProc));
        messageThread.IsBackground = true;
        messageThread.Start();
        logger.exiting(CLASS_NAME, "<constructor>");
      }
    }

    public static void Dispose()
    {
      // The worker checks this flag only after a wait returns, so the Set below is what makes it
      // leave its loop promptly.
      isAborted = true;
      if (messageThread != null)
      {
        sendMessageSignal.Set();
        messageThread = null;
      }
    }

    static public void SetTimer(int timeout, MessageType mtype, MessageTarget mt)
    {
      var request = new TimerRequest();
      request.toRaise = DateTime.UtcNow.AddMilliseconds(timeout);
      request.mtype = mtype;
      request.mt = mt;
      int i = 0;

      mutexTimer.WaitOne();
      // Within a request with the same target and the same message type
      // any older request must be canceled.
      foreach (TimerRequest r in TimerList)
      {
        if (r.mt == mt && mtype == r.mtype)
        {
          TimerList.RemoveAt(i);
          break;
        }
        ++i;
      }

      // Then insert the new Request according to time
      i = 0;
      // Finds the first entry due strictly later, so a new request goes after entries with the
      // same due time: with due times 100, 200, 200 and a new 200 it is inserted at index 3.
      foreach(TimerRequest r in TimerList)
      {
        if(request.toRaise < r.toRaise)
        {
          break;
        }
        ++i;
      }
      TimerList.Insert(i, request);
      mutexTimer.ReleaseMutex();

      // Only a new first entry changes how long the worker should sleep, so only then is it woken
      // to work out a new delay.
      if (i == 0)
      {
        sendMessageSignal.Set(); // new request is on first position
      }
    }

    static public void ClearTimer(MessageType mtype, MessageTarget mt)
    {
      int i = 0;

      mutexTimer.WaitOne();
      // Within a request with the same target and the same message type
      // any older request must be canceled.
      foreach (TimerRequest r in TimerList)
      {
        if (r.mt == mt && mtype == r.mtype)
        {
          TimerList.RemoveAt(i);
          break;
        }
        ++i;
      }
      mutexTimer.ReleaseMutex();
    }

    static protected void EvalsTimers()
    {
      mutexTimer.WaitOne();
      if (TimerList.Count > 0)
      {
        if (TimerList[0].toRaise <= DateTime.UtcNow)
        {
          // Fires at most one due timer per call. DoWork repeats while the first entry is still
          // due. mutexMsg is taken here while mutexTimer is held.
          MsgSend(TimerList[0].mtype, TimerList[0].mt);
          TimerList.RemoveAt(0);
        }
      }
      mutexTimer.ReleaseMutex();
    }

    public static void MsgSend(Message msg, MessageTarget mt)
    {
      mutexMsg.WaitOne();
      msg.mt = mt;
      MsgQueue.Enqueue(msg);
      mutexMsg.ReleaseMutex();
      sendMessageSignal.Set();
    }

    public static void MsgSend(MessageType smevent, MessageTarget mt)
    {
      mutexMsg.WaitOne();
      Message msg = new Message();
      msg.type = smevent;
      msg.mt = mt;
      MsgQueue.Enqueue(msg);
      mutexMsg.ReleaseMutex();
      sendMessageSignal.Set();
    }

    static private bool ProcessQueue()
    {
      Message msg;
      bool hasWorked = false;

      try
      {
        do
        {
          mutexMsg.WaitOne();
          if (MsgQueue.Count > 0)
          {
            try
            {
              msg = MsgQueue.Dequeue();
              // Released before dispatch so other threads can keep adding messages while OnMessage
              // runs.
              mutexMsg.ReleaseMutex();
            }
            catch
            {
              mutexMsg.ReleaseMutex();
              return hasWorked;
            }
          }
          else
          {
            mutexMsg.ReleaseMutex();
            return hasWorked;
          }
          // Lets only one OnMessage call run at a time, even when DoWork is called from another
          // thread.
          mutexSend.WaitOne();
          try
          {
            // A false return only logs a warning and an exception is logged as severe. Either way
            // the loop moves on to the next message until the queue is empty.
            if (!msg.mt.OnMessage(msg))
            {
              logger.log(Logger.Level.WARNING, "Send Failed",
                         String.Format("Message {0} was not processed in State {1} of {2}",
                                        msg.type, msg.mt.GetStateName(), msg.mt.GetClassName()));
            }
          }
          catch (Exception ex)
          {
            logger.log(Logger.Level.SEVERE, "Send Failed", ex);
          }
          finally
          {
            mutexSend.ReleaseMutex(); // must be released in the same thread
          }

          hasWorked = true;
        }
        while (msg != null);
      }
      catch
      {
        return hasWorked;
      }
      return hasWorked;
    }

    static public int DoWork()
    {
      int delay = 0;
      do
      {
        EvalsTimers();
        ProcessQueue();
        mutexTimer.WaitOne();
        // A zero delay means the first timer is already due, so the loop runs again to fire it.
        delay = GetDelay();
        mutexTimer.ReleaseMutex();
      }
      while(delay == 0);

      return delay;
    }

    static int GetDelay()
    {
      if (TimerList.Count > 0)
      {
        if (TimerList[0].toRaise > DateTime.UtcNow)
        {
          TimeSpan ts = TimerList[0].toRaise - DateTime.UtcNow;
          // Truncates to whole milliseconds: with 250.7 ms left this returns 250. With under 1 ms
          // left it returns 0, which makes DoWork loop again.
          int delay = (int)ts.TotalMilliseconds;
          return delay;
        }
        return 0;
      }
      else
      {
        return -1; // wait no timeout only message
      }
    }

    public static void MessageThreadProc()
    {
      int delay = 0;

      while(!isAborted)
      {
        delay = DoWork();
        // A positive delay limits the wait so the next timer fires on time. A delay of -1 waits
        // until a message, a new first timer or Dispose sets the event.
        if(delay > 0)
        {
          sendMessageSignal.WaitOne(delay); // wait some time for new messages or timer
        }
        else
        {
          sendMessageSignal.WaitOne(); // wait for new messages
        }
      }
    }
  }
}
