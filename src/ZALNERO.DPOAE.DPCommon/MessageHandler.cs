/*
 * Routes text messages and optional exceptions from anywhere in the library to the listeners of
 * one shared event. A single lazily created instance is fetched through Instance, listeners attach
 * to MessageEvent, and every Report overload funnels into the four-argument form, which raises the
 * event only when someone listens. Messages reported without a priority get priority 0.
 */
using System;
using System.Linq;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <param name="context"></param>
    /// <param name="message"></param>
    /// <param name="priority">0=message, 1=error, 2=assert</param>
    /// <param name="e">null if no exception</param>
    public delegate void MessageEventHandler(string context, string message, int priority, Exception e);

    public class MessageHandler
    {
        private static MessageHandler messageHandler = null;

        event MessageEventHandler messageEvent = null;

        public event MessageEventHandler MessageEvent
        {
            add
            {
                // Adding the same handler a second time is ignored, so a listener receives each
                // message at most once.
                if (!(messageEvent != null && messageEvent.GetInvocationList().Contains(value)))
                    messageEvent += value;
            }
            remove
            {
                messageEvent -= value;
            }
        }

        protected MessageHandler() { }

        /// <summary>
        /// Creates the instance on the first call and hands back that same object on every later
        /// call.
        /// </summary>
        public static MessageHandler Instance()
        {
            if (messageHandler == null)
            {
                if (messageHandler == null)
                    messageHandler = new MessageHandler();
            }
            return messageHandler;
        }

        public void Report(string message)
        {
            Report(message, null);
        }

        public void Report(string message, Exception e)
        {
            Report(message, 0, e);
        }

        public void Report(string message, int priority, Exception e)
        {
            // The context is the name and version of the assembly that contains this class, not of
            // the calling code.
            string context = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " "
                + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Report(context, message, priority, e);
        }

        public void Report(string context, string message, int priority, Exception e)
        {
            // With no subscribers the message is silently dropped.
            if (messageEvent != null)
                messageEvent(context, message, priority, e);
        }
    }
}
