using System;
using System.Configuration.Install;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.ServiceProcess;
using System.Management;
using System.Linq;

namespace System.ServiceProcess
{
    /// <summary>Defines a failure action to be taken if the service process must be recovered</summary>
    public class FailureAction
    {
        #region Declarations
        /// <summary>The action to take when the service fails</summary>
        private RecoverAction type;
        /// <summary>Time to wait before the service is restarted or another action is taken</summary>
        private int delay;
        #endregion

        #region Constructor/Destructor
        /// <summary>Create a default failure action that restarts the service after up to
        /// one minute have passed since the service failed.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FailureAction() : this(RecoverAction.Restart, 60000) { }
        /// <summary>Creates a failure recovery action as defined by the parameter values</summary>
            /// <param name="actionType"><see cref="RecoverAction.Restart"/> or <see cref="RecoverAction.Reboot"/>.
            /// In all cases, the service is restarted.</param>
            /// <param name="actionDelay">The time to delay before a new service process is started in milliseconds,
            /// from 0 to maximum integer value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FailureAction(RecoverAction actionType, int actionDelay) { type = actionType; delay = actionDelay; }
        #endregion

        #region Methods/Properties
        /// <summary>The action to take when the service fails</summary>
        public RecoverAction Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return type; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { type = value; }
        }
        /// <summary>Time to wait before the service is restarted or another action is taken</summary>
        public int Delay
        {
            // Milliseconds. The documented range is 0 to Int32.MaxValue (2,147,483,647 ms, about
            // 24.8 days); 60,000 is one minute. The type is int, so negative values can be stored
            // but fall outside that range.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return delay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { delay = value; }
        }
        #endregion
    }
}
