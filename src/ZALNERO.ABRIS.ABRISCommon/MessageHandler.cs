using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZALNERO.ABRIS.ABRISCommon
{
	/// <summary>
	/// Data carrier handed to ErrorhandlerEvent_e subscribers. Each Report overload fills only some
	/// fields; the rest keep these defaults.
	/// </summary>
	public class Error
	{
		public int messagePlacement = 1;		// System.ERROR, can reset this in every project
		                                         // New devices could have more places to show a message).
		public string messageString = "";
		public int errorCode;
		public ErrorPriority messagePriority = ErrorPriority.LOG;
		public Exception exception;
		public Icon messageIcon;

		public Error()
		{
		}
	}


	public enum ErrorPriority
	{
		LOG = -1,
		MINOR = 0,
		MIDDLE = 1,
		MAJOR = 2,
		EXCEPTION = 3
	}


	// The class could be hi-jacked by inheritance of members that are action oriented
	public class MessageHandler
	{
		public delegate void ErrorEvent_e( Error e );
		public delegate void ErrorEvent_str( string str, ErrorPriority p );

		private static MessageHandler messageHandler;

		public event ErrorEvent_e ErrorhandlerEvent_e;
		public event ErrorEvent_str ErrorHandlerEvent_str;

		private List<Error> messageList = new List<Error>();

		// Singelton
		private MessageHandler()
		{
		}

		/// <summary>
		/// Creates the single instance on the first call and returns that same object after that.
		/// </summary>
		public static MessageHandler Instance()
		{
			if( messageHandler == null )
			{
				messageHandler = new MessageHandler();
			}
			return messageHandler;
		}


		// When a mesasge has been processed by the handler
		public void Report( int errorcode, Exception e )
		{
			// Only the Error event fires here. String subscribers are not told, as there is no
			// message text, and the priority stays LOG.
			Error error = new Error();
			error.errorCode = errorcode;
			error.exception = e;

			if( ErrorhandlerEvent_e != null )
			{
				ErrorhandlerEvent_e( error );
			}
		}



		/// <summary>
		/// Error subscribers are called first, then string subscribers. errorCode stays 0.
		/// </summary>
		public void Report( string message, ErrorPriority priority = ErrorPriority.LOG, Exception e = null )
		{
			Error error = new Error();
			error.messageString = message;
			error.messagePriority = priority;
			error.exception = e;
			
			if( ErrorhandlerEvent_e != null )
			{
				ErrorhandlerEvent_e( error );
			}

			if( ErrorHandlerEvent_str != null )
			{
				ErrorHandlerEvent_str( message, priority );
			}
		}



		public void Report( string message, ErrorPriority priority, Exception e, int ERRORcode)
		{
			Error error = new Error();
			error.errorCode = ERRORcode;
			error.messageString = message;
			error.messagePriority = priority;
			error.exception = e;

			if( ErrorhandlerEvent_e != null )
			{
				ErrorhandlerEvent_e( error );
			}
			
			if( ErrorHandlerEvent_str != null )
			{
				ErrorHandlerEvent_str( message, priority );
			}
		}



		// When a mesasge is processed by an inherited class
		public void Report( Error e )
		{
			// Only this overload keeps the message in messageList. The other overloads raise
			// events only.
			messageList.Add( e );

			if( ErrorhandlerEvent_e != null )
			{
				ErrorhandlerEvent_e( e );
			}
		}
	}
}
