using System.Threading;

namespace Ion.Agent
{
    /// <summary>The program that launches the agent; the agent calls it back when it stops</summary>
    public interface ILoader
    {
        /// <summary>Called once when the agent has stopped, before Launch returns</summary>
        void Shutdown();
    }

    /// <summary>The Ion agent: runs on the thread that launches it until it is stopped</summary>
    public static class IonAgent
    {
        /// <summary>Set by Stop; Launch waits on it</summary>
        private static readonly ManualResetEvent m_StopEvent = new ManualResetEvent(false);

        /// <summary>Runs the agent on the calling thread until <see cref="Stop"/> is called, then
        /// calls the loader's Shutdown and returns</summary>
        /// <param name="args">The loader's command line arguments</param>
        /// <param name="loader">The <see cref="ILoader"/> to call back on shutdown</param>
        /// <param name="flag">A launch option of the loader</param>
        public static void Launch(string[] args, ILoader loader, bool flag)
        {
            m_StopEvent.WaitOne();
            loader.Shutdown();
        }

        /// <summary>Stops the agent; may be called from any thread</summary>
        public static void Stop()
        {
            m_StopEvent.Set();
        }
    }
}
