namespace System.ServiceProcess
{
    /// <summary>The recovery actions of a failed service, with the values of the Windows
    /// service-recovery API</summary>
    public enum RecoverAction
    {
        /// <summary>Restart the service</summary>
        Restart = 1,
        /// <summary>Reboot the computer</summary>
        Reboot = 2
    }
}
