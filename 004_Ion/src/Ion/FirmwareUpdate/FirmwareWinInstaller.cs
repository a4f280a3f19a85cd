using System.Text;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Runtime.CompilerServices;

namespace Ion.FirmwareUpdate
{
    /// <summary>
    /// Windows-side installer. It installs archive contents under the paths rooted at BasePath and
    /// provides the overrides for compatibility checks, per-file installation and logging.
    /// </summary>
    public class FirmwareWinInstaller : BaseFirmwareArchive
    {
        #region Declarations
        /// <summary>Defines the steps of installation</summary>
        private enum FirmwareInstallStep
        {
            /// <summary>The installer is idle and not currently process anything</summary>
            Idle = 0,
            /// <summary>Validating firmware compatibility</summary>
            ValidateFirmware = 1,
            /// <summary>Installing download firmware to the main firmware power</summary>
            InstallFirmware = 2,
            /// <summary>Testing the stability of the new firmware</summary>
            TestStability = 3,
            /// <summary>The installer is currently active and unable to accept new commands</summary>
            Unavailable = 4,
            /// <summary>
            /// Numeric order is not step order. This value was added after Unavailable (4) and
            /// matches the slave codes 600 and 601.
            /// </summary>
            InstallSlavesFirmware = 5
        }
        #endregion

        #region Constants
        /// <summary>The base installation path</summary>
        public const string BasePath = @"C:\IonDevice\";
        /// <summary>
        /// A fixed path under BasePath. The last folder name must stay exactly as written.
        /// </summary>
        public const string FwPrivateStore = BasePath + "iondata\\applicationdata\\FD5F48BE-D7B4-4f8e-BE72-460B70154363";

        /// <summary>The firmware update temporary working directory</summary>
        public const string BaseFwUpdatePath = BasePath + "ionfwupd\\";
        /// <summary>
        /// Spells out "ionfwupd\\" instead of reusing BaseFwUpdatePath, so this resolves to
        /// C:\IonDevice\ionfwupd\firmwarefiles\. If BaseFwUpdatePath changes, this must change with
        /// it to stay beside it. Like the other paths, it ends in a backslash, so file names are
        /// appended directly.
        /// </summary>
        public const string FwUpdateStorePath = BasePath + "ionfwupd\\firmwarefiles\\";
        /// <summary>The fimware update temporary working directory</summary>
        public const string FwUpdateTempPath = BaseFwUpdatePath + "fwupdate\\";
        /// <summary>The installation progress notification file for the firmware installer</summary>
        public const string ProgressFileName = "update.progress";
        /// <summary>The install script executable filename for the firmware installer</summary>
        public const string InstallScriptName = "update.install";
        /// <summary>The size of the buffer used to move data to/from streams</summary>
        public const int BufferSize = 65536;
        #endregion

        #region Members
        /// <summary>The current installation step</summary>
        private FirmwareInstallStep m_InstallationStep = FirmwareInstallStep.Idle;
        /// <summary>The retry counter</summary>
        private uint m_RetryCount = 0;
        /// <summary>The installer service logging class</summary>
        private IonFwUpdateService.Logger m_Logger = null;
        #endregion

        #region Methods
        /// <summary>Constructor for a firmware installer object</summary>
        /// <param name="logger">A <see cref="IonFwUpdateService.Logger"/> to be used for logging service status messages</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FirmwareWinInstaller(IonFwUpdateService.Logger logger) { }
        /// <summary>Opens and installs the contents of an archive file</summary>
        /// <param name="archivePath">A <see cref="string"/> containing the full path to the archive that is to be installed</param>
        /// <returns>A <see cref="bool"/> indicating whether the installation was created
        /// successfully</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Install(string archivePath) => true;
        /// <summary>Checks if the firmware file provided (on FtpUpload directory), is compatible with the current firmware </summary>
        /// <returns><see cref="bool"/> indicating wheter the firware package has passed compatibility and requirements after unsuported products</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessFirmwareCompatibility() => true;
        /// <summary>Installs firmware to the primary firmware store</summary>
        /// <param name="filePath">A <see cref="string"/> containing the firmware archive's relative file path of the
        /// file to install</param>
        /// <param name="installPath">A <see cref="string"/> containing the installation path the system where the file
        /// should to be installed</param>
        /// <returns>A <see cref="bool"/> indicating whether the file was copied to its final destination</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool InstallFile(string filePath, string installPath) => true;
        /// <summary>Installs a partition image to the specified disk device. </summary>
        /// <param name="partitionFilePath">The path to the file containing the partition image to install.</param>
        /// <param name="installPath">The relative path where the partition image should be installed.</param>
        /// <param name="eraseExisting">If <b>true</b> the partition will be overwritten with a zero-filled
        /// image before being overwritten by the partition image being updated. Used to remove residual data
        /// that may exist.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InstallPartitionImage(string partitionFilePath, string installPath, bool eraseExisting) { }
        /// <summary>
        /// Returns an Encoding, which is the type ConvertFileToAscii takes as sourceEncoding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Encoding GetFileEncoding(string filePath) => null;
        /// <summary>
        /// m_Logger starts null. The constructor is the only member of this class that receives a
        /// logger.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void LogMessage(string message) { }
        /// <summary>
        /// ASCII covers only code points 0 to 127. Any other character in the source cannot be kept
        /// as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertFileToAscii(Encoding sourceEncoding, string filePath) { }
        #endregion
    }
}
