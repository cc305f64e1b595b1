/*
 * Callback signature carrying a message with its context, priority and an exception.
 */
using System;

namespace ZALNERO.TEOAE.TECommon
{
    public delegate void MessageEventHandler(string context, string message, int priority, Exception e);
}
