/*
 * Starts a console process that hands control to IonAgent.Launch, with itself as the ILoader,
 * after registering a Win32 console control handler and a logger for unhandled exceptions. Ctrl+C,
 * Ctrl+Break or closing the window calls IonAgent.Stop, and other console events fall through to
 * the next handler. Exceptions that reach the app domain are only printed, with one level of inner
 * exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Ion.Agent;

namespace Loader_4
{
	class LoaderApplication : ILoader
	{
        /// <summary>
        /// Kept in a static field so the delegate handed to native code is not garbage collected
        /// while Windows can still call it.
        /// </summary>
        static ConsoleEventHandlerDelegate s_ConsoleHandler;

        [DllImport("kernel32.dll")]
        static extern bool SetConsoleCtrlHandler(ConsoleEventHandlerDelegate handlerProc, bool add);

		[MTAThread]
		static void Main(string[] args)
		{
            s_ConsoleHandler = new ConsoleEventHandlerDelegate(ConsoleEventHandler);
            // Registered before the agent is launched, so a stop request can arrive at any point
            // after this.
            SetConsoleCtrlHandler(s_ConsoleHandler, true);

			Console.WriteLine("Start the Loader : " + DateTime.Now.ToString("yyyy-MM-ddTHH.mm.ss.fff"));
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			Thread.CurrentThread.Name = "Main";

            IonAgent.Launch(args, new LoaderApplication(), false);
		}

        static bool ConsoleEventHandler(ConsoleHandlerEventCode eventCode)
        {
            switch (eventCode)
            {
                case ConsoleHandlerEventCode.CTRL_C_EVENT:
                case ConsoleHandlerEventCode.CTRL_BREAK_EVENT:
                case ConsoleHandlerEventCode.CTRL_CLOSE_EVENT:
                    IonAgent.Stop();
                    // Returning true marks the event as handled, while false lets Windows pass it
                    // on to the next registered handler.
                    return true;
                default:
                    return false;
            }
        }

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Exception ex = (Exception)e.ExceptionObject;
			Console.WriteLine("Handling exception type {0}", ex.GetType().Name);
			Console.WriteLine("Message is {0}", ex.Message);
			Console.WriteLine("Stack is {0}", ex.StackTrace);
			Console.WriteLine("IsTerminating is set to {0}", e.IsTerminating);

			if (ex.InnerException != null)
			{
				Console.WriteLine("InnerException - Handling exception type {0}", ex.InnerException.GetType().Name);
				Console.WriteLine("InnerException - Message is {0}", ex.InnerException.Message);
				Console.WriteLine("InnerException - Stack is {0}", ex.InnerException.StackTrace);
				Console.WriteLine("InnerException - IsTerminating is set to {0}", e.IsTerminating);
			}
		}

		public void Shutdown()
		{
		}
	}

    /// <summary>
    /// Matches the native handler routine: it takes one unsigned event code and returns a bool.
    /// </summary>
    delegate bool ConsoleEventHandlerDelegate(ConsoleHandlerEventCode eventCode);

    enum ConsoleHandlerEventCode : uint
    {
        /// <summary>
        /// Corresponds to Ctrl+C
        /// </summary>
        CTRL_C_EVENT = 0,

        /// <summary>
        /// Corresponds to Ctrl+Break
        /// </summary>
        CTRL_BREAK_EVENT = 1,

        /// <summary>
        /// Corresponds to clicking the close button for the console window.
        /// On entry, the user has already had the option to cancel the close,
        /// and nothing the handler does can change that.
        /// </summary>
        CTRL_CLOSE_EVENT = 2,

        CTRL_LOGOFF_EVENT = 5,

        CTRL_SHUTDOWN_EVENT = 6
    }    
}
