using System;
using System.Linq;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Process-wide hub that forwards the module's messages to subscribed listeners; obtain it
    /// through Instance.
    /// </summary>
    public class MessageHandler
    {
        private static MessageHandler messageHandler = null;

        event MessageEventHandler messageEvent = null;

        public event MessageEventHandler MessageEvent
        {
            // Adding the same handler twice is ignored, so a listener is called once per message.
            add
            {
                if (!(messageEvent != null && messageEvent.GetInvocationList().Contains(value)))
                    messageEvent += value;
            }
            remove
            {
                messageEvent -= value;
            }
        }

        protected MessageHandler() { }

        public static MessageHandler Instance()
        {
            if (messageHandler == null)
                messageHandler = new MessageHandler();
            return messageHandler;
        }

        public void Report(string message, Exception e)
        {
            Report(message, Severity.Message, e);
        }

        public void Report(string message, Severity severity, Exception e)
        {
            string context = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " "
                + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Without subscribers the message is dropped.
            if (messageEvent != null)
                messageEvent(context, message, (int)severity, e);
        }
    }
}
