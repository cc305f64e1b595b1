using System;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// Receives the messages to show.
    /// </summary>
    public delegate void TitanErrorhandler(Error e);

    /// <summary>
    /// Collects the messages of the logic and the tests and passes each one, as an Error, to the
    /// subscribers of TitanMessagehandlerEvent (the main control shows them).
    /// </summary>
    public class MessageHandler
    {
        private static MessageHandler messageHandler;
        private static object syncRoot = new Object();

        public event TitanErrorhandler TitanMessagehandlerEvent;

        private MessageHandler()
        {
        }

        public static MessageHandler Instance()
        {
            if (messageHandler == null)
            {
                lock (syncRoot)
                {
                    if (messageHandler == null)
                        messageHandler = new MessageHandler();
                }
            }
            return messageHandler;
        }

        /// <summary>
        /// A measurement ended with an error code; the text is looked up from the code.
        /// </summary>
        public void Report(int errorCode, Exception e)
        {
            Error error = new Error();
            error.errorCode = errorCode;
            error.exception = e;
            Report(error);
        }

        public void Report(int errorCode)
        {
            Report(errorCode, null);
        }

        public void Report(string message, MessagePriority priority)
        {
            Report(message, priority, null);
        }

        public void Report(string message, MessagePriority priority, Exception e)
        {
            Error error = new Error();
            error.messageString = message;
            error.messagePriority = priority;
            error.exception = e;
            Report(error);
        }

        public void Report(string message, MessagePriority priority, Exception e, int errorCode)
        {
            Error error = new Error();
            error.errorCode = errorCode;
            error.messageString = message;
            error.messagePriority = priority;
            error.exception = e;
            Report(error);
        }

        public void Report(Error e)
        {
            TitanErrorhandler handler = TitanMessagehandlerEvent;
            if (handler != null)
            {
                handler(e);
            }
        }
    }
}
