using System;
using System.IO;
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
        /// <summary>The registry key, under HKEY_LOCAL_MACHINE, holding the device's identity and versions</summary>
        private const string DeviceKeyName = @"SOFTWARE\IonDevice";
        #endregion

        #region Methods
        /// <summary>Constructor for a firmware installer object</summary>
        /// <param name="logger">A <see cref="IonFwUpdateService.Logger"/> to be used for logging service status messages</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FirmwareWinInstaller(IonFwUpdateService.Logger logger) { m_Logger = logger; }
        /// <summary>Opens and installs the contents of an archive file</summary>
        /// <param name="archivePath">A <see cref="string"/> containing the full path to the archive that is to be installed</param>
        /// <returns>A <see cref="bool"/> indicating whether the installation was created
        /// successfully</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Install(string archivePath)
        {
            m_InstallationStep = FirmwareInstallStep.ValidateFirmware;
            ReportProgress(FirmwareInstallCode.ValidationStarted, "Validating " + archivePath);
            if (!Open(archivePath) || !IsFirmwareCompatible)
                return FailInstall(FirmwareInstallCode.ValidationFailed);
            ReportProgress(FirmwareInstallCode.ValidationComplete, "Firmware " + FirmwareVersion + " is valid and compatible");

            m_InstallationStep = FirmwareInstallStep.InstallFirmware;
            ReportProgress(FirmwareInstallCode.FileCopyStarted, "Installing " + FirmwareFileCount + " files");
            if (!ExtractFirmware(FwUpdateTempPath, true))
                return FailInstall(FirmwareInstallCode.FileCopyFailed);
            ReportProgress(FirmwareInstallCode.FileCopyComplete, "Files installed");

            if (FirmwareVersion != null)
                using (var device = Registry.LocalMachine.CreateSubKey(DeviceKeyName))
                    device.SetValue("FirmwareVersion", FirmwareVersion);
            Close();
            m_InstallationStep = FirmwareInstallStep.Idle;
            ReportProgress(FirmwareInstallCode.UpdateSuccess, "Firmware " + FirmwareVersion + " installed");
            return true;
        }
        /// <summary>Checks if the firmware file provided (on FtpUpload directory), is compatible with the current firmware </summary>
        /// <returns><see cref="bool"/> indicating wheter the firware package has passed compatibility and requirements after unsuported products</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessFirmwareCompatibility()
        {
            if (!base.ProcessFirmwareCompatibility())
                return false;

            string productName = null, productVersion = null, firmwareVersion = null, boardName = null, boardVersion = null;
            using (var device = Registry.LocalMachine.OpenSubKey(DeviceKeyName))
                if (device != null)
                {
                    productName = device.GetValue("ProductName") as string;
                    productVersion = device.GetValue("ProductVersion") as string;
                    firmwareVersion = device.GetValue("FirmwareVersion") as string;
                    boardName = device.GetValue("BoardName") as string;
                    boardVersion = device.GetValue("BoardVersion") as string;
                }

            var compatible = CompatibleProductName == null || productName == null || CompatibleProductName == productName
                || AddError(FirmwareInstallCode.ValidationFwValidationError, productName, "The archive is for product " + CompatibleProductName);
            compatible &= CheckBounds(productVersion, CompatibleProductMinVersion, CompatibleProductMaxVersion,
                FirmwareInstallCode.ValidationFwVersionMin, FirmwareInstallCode.ValidationFwVersionMax);
            // Without board entries the firmware bounds apply; with them, those of the device's board.
            if (CompatibleBoards.Count == 0)
                compatible &= CheckBounds(firmwareVersion, CompatibleFirmwareMinVersion, CompatibleFirmwareMaxVersion,
                    FirmwareInstallCode.ValidationFwVersionMin, FirmwareInstallCode.ValidationFwVersionMax);
            else
            {
                var board = CompatibleBoards.Find(entry => entry.BoardName == boardName);
                compatible &= board != null
                    ? CheckBounds(boardVersion, board.MinBoardVersion, board.MaxBoardVersion,
                        FirmwareInstallCode.ValidationBoardVersionMin, FirmwareInstallCode.ValidationBoardVersionMax)
                    : AddError(FirmwareInstallCode.ValidationBoardNameSupport, boardName, "The device's board is not listed in the archive");
            }
            if (FirmwareVersion != null && firmwareVersion != null && ParseVersion(FirmwareVersion) == ParseVersion(firmwareVersion))
                compatible = AddError(FirmwareInstallCode.ValidationFwVersionNew, firmwareVersion, "The device already runs this firmware");
            return compatible;
        }
        /// <summary>Installs firmware to the primary firmware store</summary>
        /// <param name="filePath">A <see cref="string"/> containing the firmware archive's relative file path of the
        /// file to install</param>
        /// <param name="installPath">A <see cref="string"/> containing the installation path the system where the file
        /// should to be installed</param>
        /// <returns>A <see cref="bool"/> indicating whether the file was copied to its final destination</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool InstallFile(string filePath, string installPath)
        {
            // The file was extracted under FwUpdateTempPath at its archive path.
            var source = ExtractedPath(FwUpdateTempPath, filePath);
            var target = DevicePath(installPath);
            try
            {
                var folder = Path.GetDirectoryName(target);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                using (var input = File.OpenRead(source))
                using (var output = File.Create(target))
                    input.CopyTo(output, BufferSize);
                if (Path.GetFileName(filePath) == InstallScriptName)
                    ConvertFileToAscii(GetFileEncoding(target), target);
            }
            catch (Exception e)
            {
                return AddError(FirmwareInstallCode.FileCopyFailed, installPath, e.Message);
            }
            LogMessage("Installed " + target);
            return true;
        }
        /// <summary>Installs a partition image to the specified disk device. </summary>
        /// <param name="partitionFilePath">The path to the file containing the partition image to install.</param>
        /// <param name="installPath">The relative path where the partition image should be installed.</param>
        /// <param name="eraseExisting">If <b>true</b> the partition will be overwritten with a zero-filled
        /// image before being overwritten by the partition image being updated. Used to remove residual data
        /// that may exist.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InstallPartitionImage(string partitionFilePath, string installPath, bool eraseExisting)
        {
            using (var image = File.OpenRead(partitionFilePath))
            using (var device = new FileStream(DevicePath(installPath), FileMode.OpenOrCreate, FileAccess.Write))
            {
                var buffer = new byte[BufferSize];
                for (var left = eraseExisting ? device.Length : 0; left > 0; left -= BufferSize)
                    device.Write(buffer, 0, (int)Math.Min(left, BufferSize));
                device.Position = 0;
                image.CopyTo(device, BufferSize);
            }
            LogMessage("Installed partition image " + partitionFilePath + " to " + installPath);
        }
        /// <summary>
        /// Returns an Encoding, which is the type ConvertFileToAscii takes as sourceEncoding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Encoding GetFileEncoding(string filePath)
        {
            var bom = new byte[4];
            using (var file = File.OpenRead(filePath))
                file.Read(bom, 0, bom.Length);
            if (bom[0] == 0xEF && bom[1] == 0xBB && bom[2] == 0xBF)
                return Encoding.UTF8;
            if (bom[0] == 0xFF && bom[1] == 0xFE)
                return bom[2] == 0 && bom[3] == 0 ? Encoding.UTF32 : Encoding.Unicode;
            if (bom[0] == 0xFE && bom[1] == 0xFF)
                return Encoding.BigEndianUnicode;
            return Encoding.Default;
        }
        /// <summary>
        /// m_Logger starts null. The constructor is the only member of this class that receives a
        /// logger.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void LogMessage(string message)
        {
            if (m_Logger != null)
                m_Logger.LogMessage(message);
        }
        /// <summary>
        /// ASCII covers only code points 0 to 127. Any other character in the source cannot be kept
        /// as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertFileToAscii(Encoding sourceEncoding, string filePath)
        {
            File.WriteAllText(filePath, File.ReadAllText(filePath, sourceEncoding), Encoding.ASCII);
        }

        /// <summary>The device path of an install path: under BasePath, "/" turned into its separator</summary>
        private static string DevicePath(string installPath)
        {
            return BasePath + installPath.TrimStart('/').Replace('/', '\\');
        }

        /// <summary>Checks a device value against the bounds that are given, queuing minError or
        /// maxError when it is outside; a value or bound that is not given is not checked</summary>
        private bool CheckBounds(string value, string min, string max, FirmwareInstallCode minError, FirmwareInstallCode maxError)
        {
            var version = ParseVersion(value);
            if (version == null)
                return true;
            if (min != null && version < ParseVersion(min))
                return AddError(minError, value, "The device's version is below " + min);
            return max == null || version <= ParseVersion(max) || AddError(maxError, value, "The device's version is above " + max);
        }

        /// <summary>Writes the installation's current code to the progress file and logs the step</summary>
        private void ReportProgress(FirmwareInstallCode code, string message)
        {
            Directory.CreateDirectory(FwUpdateTempPath);
            File.WriteAllText(FwUpdateTempPath + ProgressFileName, ((int)code).ToString());
            LogMessage(m_InstallationStep + ": " + code + ": " + message);
        }

        /// <summary>Logs every queued error and reports the first one's code, or failure, as the
        /// installation's result</summary>
        /// <returns>false, for Install to return</returns>
        private bool FailInstall(FirmwareInstallCode failure)
        {
            var code = failure;
            for (var error = NextError; error != null; error = NextError)
            {
                if (code == failure)
                    code = error.Code;
                LogMessage(error.ToString());
            }
            Close();
            ReportProgress(code, "Installation failed");
            m_InstallationStep = FirmwareInstallStep.Idle;
            return false;
        }
        #endregion
    }
}
