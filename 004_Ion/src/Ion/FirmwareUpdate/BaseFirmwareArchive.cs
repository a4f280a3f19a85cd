using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Ion.FirmwareUpdate
{
    /// <summary>
    /// Holds one firmware archive: the header read from or written to its description document, the
    /// file manifest and the errors from validation. m_ValidArchive starts true and
    /// m_CompatibleFirmware starts false, so an archive counts as valid until something clears the
    /// flag, while compatibility has to be set explicitly. Subclasses supply the platform side
    /// through ProcessFirmwareCompatibility, InstallFile and LogMessage.
    /// </summary>
    public class BaseFirmwareArchive
    {
        #region Declarations
        /// <summary>Defines an object used to hold firmware error information</summary>
        public class FwErrorInfo
        {
            /// <summary>The integer code associated with the error</summary>
            private FirmwareInstallCode m_Code;
            /// <summary>If needed, an error code supplemental value</summary>
            private string m_CodeSupplementValue;
            /// <summary>Any error message associated with the error code</summary>
            private string m_ErrorMessage;

            /// <summary>Constructor for the object with needed values</summary>
            /// <param name="InCode">The <see cref="FwErrorInfo.Code"/> value</param>
            /// <param name="InCodeSupplementValue">The <see cref="FwErrorInfo.CodeSupplementValue"/> value</param>
            /// <param name="InErrorMessage">The <see cref="FwErrorInfo.ErrorMessage"/> value</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public FwErrorInfo(FirmwareInstallCode InCode, string InCodeSupplementValue, string InErrorMessage)
            {
                m_Code = InCode;
                m_CodeSupplementValue = InCodeSupplementValue;
                m_ErrorMessage = InErrorMessage;
            }
            /// <summary>Gets or sets the code assocated with the error</summary>
            public FirmwareInstallCode Code
            {
                // Negative codes report a failure; zero and positive codes report progress or
                // success. The hundreds digit gives the stage, for example -300 and 300/301 for
                // file copy, or -600 and 600/601 for slave installs.
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return m_Code; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { m_Code = value; }
            }
            /// <summary>Gets or sets if needed, a supplemental value for the error code</summary>
            public string CodeSupplementValue
            {
                // Extra detail that qualifies Code. It may be null when the code needs none.
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return m_CodeSupplementValue; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { m_CodeSupplementValue = value; }
            }
            /// <summary>Gets or sets an error description associated with the error</summary>
            public string ErrorMessage
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return m_ErrorMessage; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { m_ErrorMessage = value; }
            }
            /// <summary>A string representation of the values found in this object</summary>
            /// <returns>A <see cref="string"/> containing the values found in this object</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return string.Format("{0} ({1}) {2}: {3}", (int)m_Code, m_Code, m_CodeSupplementValue, m_ErrorMessage);
            }
        }

        /// <summary>Defines the firmware archive header information</summary>
        private struct FirmwareArchiveHeader
        {
            /// <summary>The archive format version</summary>
            public uint ArchiveFormatVersion;
            /// <summary>
            /// Exposed read-only through OriginalName.
            /// </summary>
            public string OriginalArchiveName;
            /// <summary>The creation date of the firmware archive.</summary>
            public DateTime CreationDateTime;
            /// <summary>The current release version of the firmware</summary>
            public string FirmwareVersion;
            /// <summary>Firmware compatibility information</summary>
            public FirmwareCompatibility Compatibility;
            /// <summary>Full listing of all files in the firmware archive</summary>
            public List<FirmwareFileEntry> FileManifest;
            /// <summary>The key for the archived firmware files.  This key set can be different than
            /// what was used to check the header's integrity.</summary>
            public string ArchiveSignature;
        }
        /// <summary>Defines a firmware archive file</summary>
        public struct FirmwareFileEntry
        {
            /// <summary>The relative filepath of the archive file</summary>
            public string FilePath;
            /// <summary>The path where the file will be installed on the system</summary>
            /// <remarks>This value will be appended to the installation base location and
            /// must always use the "/" character</remarks>
            public string InstallPath;
            /// <summary>The method used to store the file</summary>
            public FileStorageMethod StorageMethod;
            /// <summary>The file's original size, uncompressed</summary>
            public uint Size;
            /// <summary>The file's compressed size in the archive</summary>
            public uint CompressedSize;
            /// <summary>The offset to file's data in the archive file</summary>
            public uint ArchiveOffset;
            /// <summary>Signature of the file as calculated by the archive creator</summary>
            public string Signature;
        }
        /// <summary>Defines a class for firmware compatibility information</summary>
        private class FirmwareCompatibility
        {
            /// <summary>The minimum firmware base version number</summary>
            /// <remarks>Valid version string: major.minor.build.rev (extra data after 'rev' discarded)</remarks>
            public string MinFirmwareVersion;
            /// <summary>The maximum firmware base version number</summary>
            /// <remarks>Valid version string: major.minor.build.rev (extra data after 'rev' discarded)</remarks>
            public string MaxFirmwareVersion;
            /// <summary>
            /// The product the archive targets. MinProductVersion and MaxProductVersion bound this
            /// product.
            /// </summary>
            public string ProductName;
            /// <summary>The product's minimum firmware version number</summary>
            /// <remarks>Valid version string: major.minor.build.rev (extra data after 'rev' discarded)</remarks>
            public string MinProductVersion;
            /// <summary>The product's maximum firmware version number</summary>
            /// <remarks>Valid version string: major.minor.build.rev (extra data after 'rev' discarded)</remarks>
            public string MaxProductVersion;
            /// <summary>Optional board compatibility.  If present, the main product's compatibility information
            /// is ignored and both the product and board constraints must be met to be compatible.</summary>
            public List<FirmwareCompatibilityBoardInfo> CompatibleBoard;
            /// <summary>Other compatibility information</summary>
            public List<Tuple<string, string>> OtherCompatibilityInfo;

            /// <summary>
            /// The body is empty and no field has an initializer, so every field starts null,
            /// including both lists. Anything that adds to CompatibleBoard or
            /// OtherCompatibilityInfo has to create the list first.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public FirmwareCompatibility() { }
        }
        /// <summary>Defines a class to hold board compatibility information</summary>
        protected class FirmwareCompatibilityBoardInfo
        {
            /// <summary>The board name</summary>
            /// <remarks>Valid version string: major.minor.build.rev (extra data after 'rev' discarded)</remarks>
            public string BoardName;
            /// <summary>The board's minimum firmware version number</summary>
            /// <remarks>Valid version string: major.minor.build.rev (extra data after 'rev' discarded)</remarks>
            public string MinBoardVersion;
            /// <summary>The board's maximum firmware version number</summary>
            /// <remarks>Valid version string: major.minor.build.rev (extra data after 'rev' discarded)</remarks>
            public string MaxBoardVersion;

            /// <summary>
            /// All three strings start null. A board entry is complete only once the name and both
            /// bounds are assigned.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public FirmwareCompatibilityBoardInfo() { }
        }
        /// <summary>Defines the supported compression methods supported by the archive</summary>
        public enum FileStorageMethod
        {
            /// <summary>The file is stored as-is without any compression applied</summary>
            Store,
            /// <summary>The file is stored with data compression applied</summary>
            Compress,
            /// <summary>The file is stored with the compression that provides the best compression ratio</summary>
            Best
        }

        #region Return Codes
        /// <summary>Defines the standardized firmware update status/error codes</summary>
        public enum FirmwareInstallCode
        {
            #region Updated Firmware Non-Success Codes
            /// <summary>An installation is already in progress and cannot be interrupted</summary>
            AlreadyInProgress = -1,
            /// <summary>There is no firmware available in the firmware path</summary>
            MissingFirmware = -2,
            /// <summary>The service is not able to process any commands at this time</summary>
            ServiceNotReady = -3,
            #endregion
            #region Firmware Validation Error Codes
            /// <summary>General status code for firmware validation failure</summary>
            ValidationFailed = -200,
            /// <summary>Xml archive verification failed due to a warning</summary>
            ValidationXmlWarning = -201,
            /// <summary>Xml archive verification failed due to a schema error</summary>
            ValidationXmlError = -202,
            /// <summary>Firmware archive data exceeds processable range</summary>
            ValidationFileLengthInvalid = -203,
            /// <summary>The firmware file's CRC check failed</summary>
            ValidationFileDamaged = -204,
            /// <summary>The firmware file's signature check failed</summary>
            ValidationSignatureError = -205,
            /// <summary>The archive file is not specified</summary>
            ValidationArchivePathError = -206,
            /// <summary>The archive file cannot be accessed because it is already opened</summary>
            ValidationArchiveAlreadyOpen = -207,
            /// <summary>An error occurred writting the archive header</summary>
            ValidationArchiveWriteHeaderError = -208,
            /// <summary>An error occured added a file to the archive</summary>
            ValidationArchiveAddFileError = -209,
            /// <summary>An error occurred when trying to create a new archive</summary>
            ValidationArchiveCreationError = -210,
            /// <summary>An error occurred when trying to open an existing archive</summary>
            ValidationArchiveOpenError = -211,
            /// <summary>The archive cannot be created or opened, is not opened, or
            /// is being opened for write when read use is required</summary>
            ValidationArchiveNotOpen = -212,
            /// <summary>An error occurred while extracting files from the archive</summary>
            ValidationFwExtractError = -213,
            /// <summary>An error occurred while processing the archive's firmware description
            /// document.</summary>
            ValidationFwDescReadError = -214,
            /// <summary>Firmware signature does not match</summary>
            ValidationFwSignatureError = -215,
            /// <summary>The specified Board name does not match the current Board name</summary>
            ValidationBoardNameError = -216,
            /// <summary>The specified board name is not in the list supported by the firmware update service</summary>
            ValidationBoardNameSupport = -217,
            /// <summary>The specified board name in the archive is not the same as the name of the current board</summary>
            ValidationBoardNameCurrent = -218,
            /// <summary>
            /// This is the general board-version code. -220, -221 and -222 are its specific min,
            /// max and current cases, in the same pattern as -223 for firmware and -228 for the OS
            /// image.
            /// </summary>
            ValidationBoardVersionError = -219,
            /// <summary>The Minimum board version requirement is not satisfied</summary>
            ValidationBoardVersionMin = -220,
            /// <summary>The Maximum board version requirement is not satisfied</summary>
            ValidationBoardVersionMax = -221,
            /// <summary>The Current board version requirement is not satisfied</summary>
            ValidationBoardVersionCurrent = -222,
            /// <summary>A general error occurred while processing firmware archive base version compatibility</summary>
            ValidationFwVersionError = -223,
            /// <summary>The Minimum firmware version requirement is not satisfied</summary>
            ValidationFwVersionMin = -224,
            /// <summary>The Maximum firmware version requirement is not satisfied</summary>
            ValidationFwVersionMax = -225,
            /// <summary>The Firmware is same as the version already on the machine</summary>
            ValidationFwVersionNew = -226,
            /// <summary>A general error occurred while processing firmware archive compatibility validation</summary>
            ValidationFwValidationError = -227,
            /// <summary>A general error occurred when checking compatibility of OS Image</summary>
            ValidationImageVersionError = -228,
            /// <summary>The Minimum Image version requirement is not satisfied</summary>
            ValidationImageVersionMin = -229,
            /// <summary>The Maximum Image version requirement is not satisfied</summary>
            ValidationImageVersionMax = -230,
            /// <summary>The Current Image version requirement is not satisfied</summary>
            ValidationImageVersionCurrent = -231,
            #endregion
            #region File Copy Error Codes
            /// <summary>
            /// This is the only failure code for the copy stage. It is the negative counterpart of
            /// FileCopyStarted (300).
            /// </summary>
            FileCopyFailed = -300,
            #endregion
            #region Stability Test Error Codes
            /// <summary>An error occurred while performing the post-install stability check</summary>
            StabilityTestFailed = -400,
            #endregion
            #region Slave Error Codes
            /// <summary>
            /// This is the failure code for the slave stage, which runs between SlaveInstallStarted
            /// (600) and SlaveInstallComplete (601). There is no 500 group in this enum.
            /// </summary>
            SlaveInstallFailed = -600,
            #endregion
            #region IWD Error Codes
            /// <summary>Signalled when an error occurred while trying to get timeout value for logged in users</summary>
            LoggedUsersFailed = -700,
            #endregion
            #region Updated Firmware Success/Status Codes
            /// <summary>The install has been resumed from the last point before powerdown</summary>
            ResumeUpdate = 0,
            /// <summary>The firmware update has been processed successfully</summary>
            UpdateSuccess = 1,
            /// <summary>
            /// A status value that sits between UpdateSuccess (1) and ValidationStarted (200). It
            /// has no negative counterpart.
            /// </summary>
            UploadComplete = 100,
            /// <summary>The firmware update has begun processing</summary>
            ValidationStarted = 200,
            /// <summary>The firmware update has passed the validation step</summary>
            ValidationCompatibilityPassed = 201,
            /// <summary>The firmware update has passed product requirement step</summary>
            ValidationRequirementPassed = 202,
            /// <summary>The firmware update has passed validation</summary>
            ValidationComplete = 203,
            /// <summary>Firmware file copy has begun</summary>
            FileCopyStarted = 300,
            /// <summary>The firmware files have been successfully copied</summary>
            FileCopyComplete = 301,
            /// <summary>Have begun testing the stability of the new firmware</summary>
            StabilityTestStarted = 400,
            /// <summary>The post-install stability check is complete</summary>
            StabilityTestComplete = 401,
            /// <summary>Started installing the new firmware on slaves</summary>
            SlaveInstallStarted = 600,
            /// <summary>Slave installation complete</summary>
            SlaveInstallComplete = 601
            #endregion
        }
        #endregion
        #endregion

        #region Members
        /// <summary>Regular expression object for checking firmware verison format</summary>
        private Regex m_RegExVersionFormat = new Regex(String.Format(@"^{0}\.{1}\.{2}\.{3}",
            @"[0-9]+", @"[0-9]+", @"[0-9]+", @"[0-9]+"));
        /// <summary>File stream to the open archive file</summary>
        private FileStream m_ArchiveFile = null;
        /// <summary>Full path to the firmware archive's location</summary>
        private string m_ArchivePath = null;
        /// <summary>Header information for the firmware archive file</summary>
        private FirmwareArchiveHeader m_ArchiveHeader;
        /// <summary>Firmware archive validity indicator</summary>
        private bool m_ValidArchive = true;
        /// <summary>The key used by the XML translation function</summary>
        private string m_XmlCryptoKey = null;
        /// <summary>Status flag indicating whether compatibility information for the
        /// firmware update file was found and evaluated as compatible.</summary>
        protected bool m_CompatibleFirmware = false;
        /// <summary>An error holding any errors that occured during firmware validation
        /// and compatibility checking</summary>
        protected List<FwErrorInfo> m_LastError = null;
        /// <summary>The files added to an archive being written, by install path, until Close reads them</summary>
        private Dictionary<string, string> m_SourceFiles = new Dictionary<string, string>();
        /// <summary>The archive format this class writes</summary>
        private const uint ArchiveFormat = 1;
        /// <summary>The embedded XSD schema of the description document</summary>
        private const string SchemaResourceName = "Ion.FirmwareUpdate.FirmwareArchive.xsd";
        #endregion

        #region Methods
        #region Constructor and Data Verification Functions
        /// <summary>Indicates whether the firmware archive is valid</summary>
        public bool IsValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ValidArchive; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ValidArchive = value; }
        }
        /// <summary>Gets the archive format version of the firmware archive</summary>
        public uint FormatVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.ArchiveFormatVersion; }
        }
        /// <summary>Gets the original name of the archive file</summary>
        public string OriginalName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.OriginalArchiveName; }
        }
        /// <summary>Gets the creation date/time of the firmware archive</summary>
        public DateTime CreationDataTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.CreationDateTime; }
        }
        /// <summary>Gets/Sets the base firmware version</summary>
        public string FirmwareVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.FirmwareVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ArchiveHeader.FirmwareVersion = value; }
        }
        /// <summary>Gets/Sets the firmware compatibility product minimum version number</summary>
        public string CompatibleFirmwareMinVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.Compatibility.MinFirmwareVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ArchiveHeader.Compatibility.MinFirmwareVersion = value; }
        }
        /// <summary>Gets/Sets the firmware compatibility product maximum version number</summary>
        public string CompatibleFirmwareMaxVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.Compatibility.MaxFirmwareVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ArchiveHeader.Compatibility.MaxFirmwareVersion = value; }
        }
        /// <summary>Gets/Sets the product name the archive is compatible with</summary>
        public string CompatibleProductName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.Compatibility.ProductName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ArchiveHeader.Compatibility.ProductName = value; }
        }
        /// <summary>Gets/Sets the firmware compatibility product minimum version number</summary>
        public string CompatibleProductMinVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.Compatibility.MinProductVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ArchiveHeader.Compatibility.MinProductVersion = value; }
        }
        /// <summary>Gets/Sets the firmware compatibility product maximum version number</summary>
        public string CompatibleProductMaxVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.Compatibility.MaxProductVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ArchiveHeader.Compatibility.MaxProductVersion = value; }
        }

        /// <summary>Gets/Sets the board name the archive is compatible with</summary>
        public string CompatibleBoardName
        {
            // This is a single board name, while CompatibleBoards can hold several entries, each
            // with its own bounds.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PrimaryBoard(false)?.BoardName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { PrimaryBoard(true).BoardName = value; }
        }
        /// <summary>Gets/Sets the firmware compatibility product minimum version number</summary>
        public string CompatibleBoardMinVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PrimaryBoard(false)?.MinBoardVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { PrimaryBoard(true).MinBoardVersion = value; }
        }
        /// <summary>Gets/Sets the firmware compatibility product maximum version number</summary>
        public string CompatibleBoardMaxVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PrimaryBoard(false)?.MaxBoardVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { PrimaryBoard(true).MaxBoardVersion = value; }
        }
        /// <summary>Gets/Sets the optional compatibility list</summary>
        /// <remarks>If the list is empty, the MinFirmwareVersion and MaxFirmwareVersion
        /// constraints apply.</remarks>
        protected List<FirmwareCompatibilityBoardInfo> CompatibleBoards
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.Compatibility.CompatibleBoard; }
        }
        /// <summary>Other compatibility information</summary>
        protected List<Tuple<string, string>> OtherCompatibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.Compatibility.OtherCompatibilityInfo; }
        }
        /// <summary>Gets the number of firmware files in the firmware archive</summary>
        public uint FirmwareFileCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (uint)m_ArchiveHeader.FileManifest.Count; }
        }
        /// <summary>Gets a copy of the firmware files and their rescpective installation paths contained in
        /// the archive.
        /// </summary>
        public FirmwareFileEntry[] FirmwareManifest
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ArchiveHeader.FileManifest.ToArray(); }
        }
        /// <summary>Sets the key used for encrypting the main firmware description document</summary>
        public string XmlCryptoKey
        {
            // Write-only: no public member can read the key back, and m_XmlCryptoKey starts null
            // until it is set.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_XmlCryptoKey = value; }
        }
        /// <summary>Check if provided firmware is compatible with current firmware</summary>
        public bool IsFirmwareCompatible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CompatibleFirmware = ProcessFirmwareCompatibility(); }
        }
        /// <summary>Gets the next error found when checking firmware compatibility and was must overridden
        /// (See.IsFirmwareCompatible property)</summary>
        public FwErrorInfo NextError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_LastError.Count == 0)
                    return null;
                var error = m_LastError[0];
                m_LastError.RemoveAt(0);
                return error;
            }
        }

        /// <summary>Constructor for the firmware archive</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BaseFirmwareArchive()
        {
            m_LastError = new List<FwErrorInfo>();
            ResetArchiveInfo();
        }
        /// <summary>Sets up an archive for writing files to disk</summary>
        /// <param name="filePath">A <see cref="string"/> containing the path to the
        /// output file to create or use</param>
        /// <returns>A <see cref="bool"/> indicating whether the file was set up and information
        /// initialized</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Create(string filePath)
        {
            if (!OpenArchiveFile(filePath, FileMode.Create, FileAccess.Write, FirmwareInstallCode.ValidationArchiveCreationError))
                return false;
            m_ArchiveHeader.OriginalArchiveName = Path.GetFileName(filePath);
            return true;
        }
        /// <summary>Opens an existing archive for read-only use</summary>
        /// <param name="filePath">A <see cref="string"/> containing the path to the
        /// archive being opened</param>
        /// <returns>A <see cref="bool"/> indicating whether the file could be opened
        /// and information processed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Open(string filePath)
        {
            if (!OpenArchiveFile(filePath, FileMode.Open, FileAccess.Read, FirmwareInstallCode.ValidationArchiveOpenError))
                return false;
            if (ReadArchiveDescription())
                return true;
            m_ValidArchive = false;
            Close();
            return false;
        }
        #endregion

        #region Archive File and File Data Management Methods
        /// <summary>Extracts all firmware files from the current firmware archive to the base
        /// path location specified</summary>
        /// <param name="basePath">A <see cref="string"/> to the base path location files
        /// are to be extracted at</param>
        /// <returns>A <see cref="bool"/> indicating whether the files were successfully
        /// extracted to the destination location.</returns>
        /// <remarks>Existing files will be overwritten.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ExtractFirmware(string basePath) => ExtractFirmware(basePath, false);
        /// <summary>Extracts all firmware files from the firmware archive to the base path
        /// location, optionally writing the files to the install location defined in
        /// the archive.</summary>
        /// <param name="basePath">A <see cref="string"/> containing the base path location
        /// where the files are to be extracted to</param>
        /// <param name="installFiles">A <see cref="bool"/> value indicating whether to install the files
        /// as specificed in the archive</param>
        /// <returns>A <see cref="bool"/> indicating whether the files were successfully
        /// extracted to the destination location</returns>
        /// <remarks>Existing files will be overwritten.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ExtractFirmware(string basePath, bool installFiles) => IsOpenFor(false) && UncompressFirmwareFiles(basePath, installFiles);
        /// <summary>Extracts the file specified from the firmware archive</summary>
        /// <param name="stream">The binary data to decompress</param>
        /// <param name="filename">A <see cref="string"/> containing the firmware archive's internal
        /// relative filepath of the item to extract</param>
        /// <returns>A <see cref="bool"/> indicating whether the file could be found and copied
        /// to the supplied stream.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ExtractFile(Stream stream, string filename) => IsOpenFor(false) && UncompressFirmwareFile(stream, filename);
        /// <summary>Closes the currently opened firmware archive</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
            if (m_ArchiveFile == null)
                return;
            // An archive opened with Create is written now: the files' data, then its description.
            if (m_ArchiveFile.CanWrite && !(CompressFirmwareFiles() && WriteArchiveDescription()))
                m_ValidArchive = false;
            m_ArchiveFile.Close();
            m_ArchiveFile = null;
        }
        /// <summary>Adds a firmware file to the current archive</summary>
        /// <param name="filePath">A <see cref="string"/> containing the path to the file
        /// to add to the archive</param>
        /// <param name="installPath">A <see cref="string"/> containing the relative path where the
        /// file is to be installed at when installed to the system on firmware update</param>
        /// <returns>A <see cref="bool"/> indicating whether the file was successfully added
        /// to the firmware archive</returns>
        /// <remarks>This is the same as calling the longform version of AddFile with
        /// Compression = true</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddFirmwareFile(string filePath, string installPath) => AddFirmwareFile(filePath, installPath, true);
        /// <summary>Adds a firmware file to the current archive</summary>
        /// <param name="filePath">A <see cref="string"/> containing the path to the file
        /// to add to the archive</param>
        /// <param name="installPath">A <see cref="string"/> containing the relative path where the
        /// file is to be installed at when installed to the system on firmware update</param>
        /// <param name="compress">A <see cref="bool"/> indicating whether the file should
        /// be added with compression</param>
        /// <returns>A <see cref="bool"/> indicating whether the file was successfully added
        /// to the firmware archive</returns>
        /// <remarks>This is a shortform version for calling AddFile(filePath, installPath, FileStorageMethod.Compress);</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddFirmwareFile(string filePath, string installPath, bool compress) =>
            AddFirmwareFile(filePath, installPath, compress ? FileStorageMethod.Compress : FileStorageMethod.Store);
        /// <summary>Adds a firmware file to the current archive</summary>
        /// <param name="filePath">A <see cref="string"/> containing the path to the file
        /// to add to the archive</param>
        /// <param name="installPath">A <see cref="string"/> containing the relative path where the
        /// file is to be installed at when installed to the system on firmware update</param>
        /// <param name="method">The <see cref="FileStorageMethod"/> to use when
        /// storing the file in the archive</param>
        /// <returns>A <see cref="bool"/> indicating whether the file was successfully added
        /// to the firmware archive</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddFirmwareFile(string filePath, string installPath, FileStorageMethod method)
        {
            if (!IsOpenFor(true))
                return false;
            if (!File.Exists(filePath))
                return AddError(FirmwareInstallCode.ValidationArchiveAddFileError, filePath, "The file does not exist");
            // The data is read when the archive is closed; a second add for an install path replaces the first.
            m_ArchiveHeader.FileManifest.RemoveAll(entry => entry.InstallPath == installPath);
            m_ArchiveHeader.FileManifest.Add(new FirmwareFileEntry { FilePath = installPath.TrimStart('/'), InstallPath = installPath, StorageMethod = method });
            m_SourceFiles[installPath] = filePath;
            return true;
        }
        /// <summary>Removes a firmware file from the current archive</summary>
        /// <param name="filePath">A <see cref="string"/> containing the path to the file
        /// to remove from the archive.  This is the installation's relative path, not the path
        /// to the file on disk.</param>
        /// <returns>A <see cref="bool"/> indicating whether the file was successfully removed
        /// from the firmware archive</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RemoveFirmwareFile(string filePath)
        {
            if (!IsOpenFor(true))
                return false;
            m_SourceFiles.Remove(filePath);
            return m_ArchiveHeader.FileManifest.RemoveAll(entry => entry.InstallPath == filePath) > 0
                || AddError(FirmwareInstallCode.ValidationArchiveAddFileError, filePath, "The file is not in the archive");
        }
        #endregion

        /// <summary>
        /// Counterpart of AddAdditionalBoardCompatibility; it clears entries that were added there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearAdditionalBoardCompatibility()
        {
            if (CompatibleBoards.Count > 1)
                CompatibleBoards.RemoveRange(1, CompatibleBoards.Count - 1);
        }
        /// <summary>
        /// One call describes one board entry and takes the same three values as
        /// FirmwareCompatibilityBoardInfo. MinVer and MaxVer use the major.minor.build.rev form.
        /// Once any board entry exists, both the product constraints and the board constraints have
        /// to be met.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddAdditionalBoardCompatibility(string Board, string MinVer, string MaxVer)
        {
            CompatibleBoards.Add(new FirmwareCompatibilityBoardInfo { BoardName = Board, MinBoardVersion = MinVer, MaxBoardVersion = MaxVer });
        }
        /// <summary>Add Additional Compatibility Info</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddOtherCompatibilityInfo(string Key, string Value)
        {
            OtherCompatibility.Add(Tuple.Create(Key, Value));
        }
        /// <summary>Checks if the firmware is compatible with the current firmware </summary>
        /// <returns>A <see cref="bool"/> indicating whether the file is compatible with the firmware</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool ProcessFirmwareCompatibility()
        {
            var compatibility = m_ArchiveHeader.Compatibility;
            var valid = CheckVersions(FirmwareVersion, null, FirmwareInstallCode.ValidationFwVersionError)
                & CheckVersions(compatibility.MinFirmwareVersion, compatibility.MaxFirmwareVersion, FirmwareInstallCode.ValidationFwVersionError)
                & CheckVersions(compatibility.MinProductVersion, compatibility.MaxProductVersion, FirmwareInstallCode.ValidationFwVersionError);

            foreach (var board in compatibility.CompatibleBoard)
                valid &= CheckVersions(board.MinBoardVersion, board.MaxBoardVersion, FirmwareInstallCode.ValidationBoardVersionError);
            return valid;
        }
        /// <summary>Installs firmware to the system (or house)</summary>
        /// <param name="filePath">A <see cref="string"/> containing the firmware archive's relative file path of the
        /// file to install</param>
        /// <param name="installPath">A <see cref="string"/> containing the installation path the system where the file
        /// should to be installed</param>
        /// <returns>A <see cref="bool"/> indicating whether the file was copied to its final destination</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool InstallFile(string filePath, string installPath) => true;
        /// <summary>Waits for a file to no longer be locked.</summary>
        /// <param name="exception">The exception that was thrown when the file was unable to be opened.</param>
        /// <returns><b>true</b> if the file was locked and opening it may be tried again now, otherwise <b>false</b>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsFileLocked(Exception exception)
        {
            // A sharing or lock violation (system error 32 or 33) may pass: wait a little, then retry.
            var error = Marshal.GetHRForException(exception) & 0xFFFF;

            if (!(exception is IOException) || (error != 32 && error != 33))
                return false;
            Thread.Sleep(100);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetArchiveInfo()
        {
            m_ArchiveHeader = new FirmwareArchiveHeader
            {
                ArchiveFormatVersion = ArchiveFormat,
                CreationDateTime = DateTime.UtcNow,
                Compatibility = new FirmwareCompatibility
                {
                    CompatibleBoard = new List<FirmwareCompatibilityBoardInfo>(),
                    OtherCompatibilityInfo = new List<Tuple<string, string>>()
                },
                FileManifest = new List<FirmwareFileEntry>()
            };
            m_SourceFiles.Clear();
            m_ValidArchive = true;
            m_CompatibleFirmware = false;
        }
        /// <summary>Configures the reader settings for opening and verifying the Xml file descriptor</summary>
        /// <param name="ReaderSettings">A <see cref="XmlReaderSettings"/> object containing the configured paramters for processing the file descriptor</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareXsdValidation(out XmlReaderSettings ReaderSettings)
        {
            ReaderSettings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            ReaderSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            using (var schema = typeof(BaseFirmwareArchive).Assembly.GetManifestResourceStream(SchemaResourceName))
                ReaderSettings.Schemas.Add(null, XmlReader.Create(schema));
            ReaderSettings.ValidationEventHandler += XmlValidationCallback;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool WriteArchiveDescription()
        {
            // The description follows the files' data, its length in the last four bytes.
            try
            {
                var document = new MemoryStream();
                using (var writer = XmlWriter.Create(document, new XmlWriterSettings { Indent = true }))
                {
                    if (!WriteArchiveHeader(writer))
                        return AddError(FirmwareInstallCode.ValidationArchiveWriteHeaderError, m_ArchivePath, "The header could not be written");
                    WriteCompatibilityInfo(writer);
                    WriteFileManifest(writer);
                    writer.WriteEndElement();
                }
                var description = CryptDescription(document.ToArray(), true);
                m_ArchiveFile.Write(description, 0, description.Length);
                m_ArchiveFile.Write(BitConverter.GetBytes((uint)description.Length), 0, 4);
                return true;
            }
            catch (Exception e)
            {
                return AddError(FirmwareInstallCode.ValidationArchiveWriteHeaderError, m_ArchivePath, e.Message);
            }
        }
        /// <summary>
        /// Hook for subclasses. FirmwareWinInstaller overrides it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void LogMessage(string message) { }
        /// <summary>
        /// Pairs with ReadArchiveHeader. A layout change on one side must be matched on the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool WriteArchiveHeader(XmlWriter writer)
        {
            m_ArchiveHeader.ArchiveSignature = CalcHeaderSignature();
            writer.WriteStartElement("FirmwareArchive");
            writer.WriteAttributeString("FormatVersion", XmlConvert.ToString(m_ArchiveHeader.ArchiveFormatVersion));
            WriteAttribute(writer, "OriginalName", m_ArchiveHeader.OriginalArchiveName);
            writer.WriteAttributeString("CreationDateTime", XmlConvert.ToString(m_ArchiveHeader.CreationDateTime, XmlDateTimeSerializationMode.RoundtripKind));
            WriteAttribute(writer, "FirmwareVersion", m_ArchiveHeader.FirmwareVersion);
            writer.WriteAttributeString("Signature", m_ArchiveHeader.ArchiveSignature);
            return m_ArchiveHeader.ArchiveSignature != null;
        }
        /// <summary>
        /// Pairs with ReadCompatibilityInfo. Keep the element layout the same on both sides.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteCompatibilityInfo(XmlWriter writer)
        {
            var compatibility = m_ArchiveHeader.Compatibility;

            writer.WriteStartElement("Compatibility");
            WriteAttribute(writer, "MinFirmwareVersion", compatibility.MinFirmwareVersion);
            WriteAttribute(writer, "MaxFirmwareVersion", compatibility.MaxFirmwareVersion);
            WriteAttribute(writer, "ProductName", compatibility.ProductName);
            WriteAttribute(writer, "MinProductVersion", compatibility.MinProductVersion);
            WriteAttribute(writer, "MaxProductVersion", compatibility.MaxProductVersion);
            foreach (var board in compatibility.CompatibleBoard)
            {
                writer.WriteStartElement("Board");
                WriteAttribute(writer, "Name", board.BoardName);
                WriteAttribute(writer, "MinVersion", board.MinBoardVersion);
                WriteAttribute(writer, "MaxVersion", board.MaxBoardVersion);
                writer.WriteEndElement();
            }
            foreach (var info in compatibility.OtherCompatibilityInfo)
            {
                writer.WriteStartElement("Other");
                WriteAttribute(writer, "Key", info.Item1);
                WriteAttribute(writer, "Value", info.Item2);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Pairs with ReadFileManifest. Every FirmwareFileEntry field written here has to be read
        /// back there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteFileManifest(XmlWriter writer)
        {
            writer.WriteStartElement("Manifest");
            foreach (var entry in m_ArchiveHeader.FileManifest)
            {
                writer.WriteStartElement("File");
                writer.WriteAttributeString("FilePath", entry.FilePath);
                writer.WriteAttributeString("InstallPath", entry.InstallPath);
                writer.WriteAttributeString("StorageMethod", entry.StorageMethod.ToString());
                writer.WriteAttributeString("Size", XmlConvert.ToString(entry.Size));
                writer.WriteAttributeString("CompressedSize", XmlConvert.ToString(entry.CompressedSize));
                writer.WriteAttributeString("ArchiveOffset", XmlConvert.ToString(entry.ArchiveOffset));
                writer.WriteAttributeString("Signature", entry.Signature);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ReadArchiveDescription()
        {
            byte[] description;
            try
            {
                var length = new byte[4];
                m_ArchiveFile.Seek(-4, SeekOrigin.End);
                m_ArchiveFile.Read(length, 0, 4);
                var size = BitConverter.ToUInt32(length, 0);
                if (size > m_ArchiveFile.Length - 4)
                    return AddError(FirmwareInstallCode.ValidationFileLengthInvalid, m_ArchivePath, "The description is longer than the archive");
                description = new byte[size];
                m_ArchiveFile.Seek(-4 - size, SeekOrigin.End);
                m_ArchiveFile.Read(description, 0, description.Length);
                description = CryptDescription(description, false);
            }
            catch (Exception e)
            {
                return AddError(FirmwareInstallCode.ValidationFwDescReadError, m_ArchivePath, e.Message);
            }

            XmlReaderSettings settings;
            PrepareXsdValidation(out settings);
            try
            {
                using (var reader = XmlReader.Create(new MemoryStream(description), settings))
                {
                    if (!(ReadArchiveHeader(reader) && ReadCompatibilityInfo(reader) && ReadFileManifest(reader)))
                        return AddError(FirmwareInstallCode.ValidationFwDescReadError, m_ArchivePath, "The description document is incomplete");
                    while (reader.Read())
                    {
                    }
                }
            }
            catch (Exception e)
            {
                return AddError(FirmwareInstallCode.ValidationFwDescReadError, m_ArchivePath, e.Message);
            }
            // XmlValidationCallback clears m_ValidArchive on a schema warning or error.
            if (!m_ValidArchive)
                return false;
            return CheckHeaderSignature(m_ArchiveHeader.ArchiveSignature)
                || AddError(FirmwareInstallCode.ValidationSignatureError, m_ArchivePath, "The header does not match its signature");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ReadArchiveHeader(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != "FirmwareArchive")
                return false;
            m_ArchiveHeader.ArchiveFormatVersion = XmlConvert.ToUInt32(reader.GetAttribute("FormatVersion"));
            m_ArchiveHeader.OriginalArchiveName = reader.GetAttribute("OriginalName");
            m_ArchiveHeader.CreationDateTime = XmlConvert.ToDateTime(reader.GetAttribute("CreationDateTime"), XmlDateTimeSerializationMode.RoundtripKind);
            m_ArchiveHeader.FirmwareVersion = reader.GetAttribute("FirmwareVersion");
            m_ArchiveHeader.ArchiveSignature = reader.GetAttribute("Signature");
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ReadCompatibilityInfo(XmlReader reader)
        {
            var compatibility = m_ArchiveHeader.Compatibility;

            if (!reader.ReadToFollowing("Compatibility"))
                return false;
            compatibility.MinFirmwareVersion = reader.GetAttribute("MinFirmwareVersion");
            compatibility.MaxFirmwareVersion = reader.GetAttribute("MaxFirmwareVersion");
            compatibility.ProductName = reader.GetAttribute("ProductName");
            compatibility.MinProductVersion = reader.GetAttribute("MinProductVersion");
            compatibility.MaxProductVersion = reader.GetAttribute("MaxProductVersion");
            using (var items = reader.ReadSubtree())
                while (items.Read())
                    if (items.NodeType == XmlNodeType.Element && items.Name == "Board")
                        compatibility.CompatibleBoard.Add(new FirmwareCompatibilityBoardInfo
                        {
                            BoardName = items.GetAttribute("Name"),
                            MinBoardVersion = items.GetAttribute("MinVersion"),
                            MaxBoardVersion = items.GetAttribute("MaxVersion")
                        });
                    else if (items.NodeType == XmlNodeType.Element && items.Name == "Other")
                        compatibility.OtherCompatibilityInfo.Add(Tuple.Create(items.GetAttribute("Key"), items.GetAttribute("Value")));
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ReadFileManifest(XmlReader reader)
        {
            if (!reader.ReadToFollowing("Manifest"))
                return false;
            using (var items = reader.ReadSubtree())
                while (items.Read())
                    if (items.NodeType == XmlNodeType.Element && items.Name == "File")
                        m_ArchiveHeader.FileManifest.Add(new FirmwareFileEntry
                        {
                            FilePath = items.GetAttribute("FilePath"),
                            InstallPath = items.GetAttribute("InstallPath"),
                            StorageMethod = (FileStorageMethod)Enum.Parse(typeof(FileStorageMethod), items.GetAttribute("StorageMethod")),
                            Size = XmlConvert.ToUInt32(items.GetAttribute("Size")),
                            CompressedSize = XmlConvert.ToUInt32(items.GetAttribute("CompressedSize")),
                            ArchiveOffset = XmlConvert.ToUInt32(items.GetAttribute("ArchiveOffset")),
                            Signature = items.GetAttribute("Signature")
                        });
            return true;
        }
        /// <summary>
        /// The signature matches ValidationEventHandler, so this can be attached to
        /// XmlReaderSettings. args.Severity separates XmlSeverityType.Warning from Error, the two
        /// cases FirmwareInstallCode covers with ValidationXmlWarning (-201) and ValidationXmlError
        /// (-202).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void XmlValidationCallback(object sender, ValidationEventArgs args)
        {
            m_ValidArchive = false;
            AddError(args.Severity == XmlSeverityType.Warning ? FirmwareInstallCode.ValidationXmlWarning : FirmwareInstallCode.ValidationXmlError,
                m_ArchivePath, args.Message);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CompressFirmwareFiles()
        {
            var manifest = m_ArchiveHeader.FileManifest;

            for (var i = 0; i < manifest.Count; i++)
            {
                var entry = manifest[i];
                try
                {
                    var data = File.ReadAllBytes(m_SourceFiles[entry.InstallPath]);
                    var stored = data;
                    if (entry.StorageMethod != FileStorageMethod.Store)
                    {
                        var compressed = new MemoryStream();
                        var level = entry.StorageMethod == FileStorageMethod.Best ? CompressionLevel.Optimal : CompressionLevel.Fastest;
                        using (var deflate = new DeflateStream(compressed, level))
                            deflate.Write(data, 0, data.Length);
                        stored = compressed.ToArray();
                    }
                    entry.Size = (uint)data.Length;
                    entry.CompressedSize = (uint)stored.Length;
                    entry.ArchiveOffset = (uint)m_ArchiveFile.Position;
                    entry.Signature = CalcFileSignature(data);
                    m_ArchiveFile.Write(stored, 0, stored.Length);
                }
                catch (Exception e)
                {
                    return AddError(FirmwareInstallCode.ValidationArchiveAddFileError, entry.InstallPath, e.Message);
                }
                manifest[i] = entry;
            }
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UncompressFirmwareFiles(string basePath, bool installFiles)
        {
            foreach (var entry in m_ArchiveHeader.FileManifest)
            {
                var target = ExtractedPath(basePath, entry.FilePath);
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    FileStream file = null;
                    for (var attempt = 1; file == null; attempt++)
                        try
                        {
                            file = new FileStream(target, FileMode.Create, FileAccess.Write, FileShare.None);
                        }
                        catch (IOException e) when (attempt < 10 && IsFileLocked(e))
                        {
                        }
                    using (file)
                        if (!UncompressFirmwareFile(file, entry))
                            return false;
                }
                catch (Exception e)
                {
                    return AddError(FirmwareInstallCode.ValidationFwExtractError, entry.FilePath, e.Message);
                }
                if (installFiles && !InstallFile(entry.FilePath, entry.InstallPath))
                    return AddError(FirmwareInstallCode.ValidationFwExtractError, entry.FilePath, "The file could not be installed");
            }
            return true;
        }
        /// <summary>
        /// Looks up the entry by its relative archive path. The private overload below takes the
        /// entry itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool UncompressFirmwareFile(Stream stream, string filename)
        {
            foreach (var entry in m_ArchiveHeader.FileManifest)
                if (entry.FilePath == filename)
                    return UncompressFirmwareFile(stream, entry);
            return AddError(FirmwareInstallCode.ValidationFwExtractError, filename, "The file is not in the archive");
        }
        /// <summary>
        /// Size, CompressedSize and ArchiveOffset are uint, so one entry and its offset are each
        /// limited to 4,294,967,295 bytes, about 4 GiB.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UncompressFirmwareFile(Stream stream, FirmwareFileEntry entry)
        {
            var data = new MemoryStream();
            string damage = null;

            try
            {
                var stored = new byte[entry.CompressedSize];
                m_ArchiveFile.Seek(entry.ArchiveOffset, SeekOrigin.Begin);
                m_ArchiveFile.Read(stored, 0, stored.Length);
                if (entry.StorageMethod == FileStorageMethod.Store)
                    data.Write(stored, 0, stored.Length);
                else
                    using (var inflate = new DeflateStream(new MemoryStream(stored), CompressionMode.Decompress))
                        inflate.CopyTo(data);
                data.Position = 0;
            }
            catch (Exception e)
            {
                damage = e.Message;
            }
            if (damage == null && !CheckFileSignature(data, entry.Signature))
                damage = "The file's data does not match its signature";
            if (damage != null)
            {
                m_ValidArchive = false;
                return AddError(FirmwareInstallCode.ValidationFileDamaged, entry.FilePath, damage);
            }
            try
            {
                data.WriteTo(stream);
                return true;
            }
            catch (Exception e)
            {
                return AddError(FirmwareInstallCode.ValidationFwExtractError, entry.FilePath, e.Message);
            }
        }
        /// <summary>Calculates the signature for a header buffer</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CalcHeaderSignature()
        {
            // SHA-256 over every header value but the signature, each list item behind its kind.
            var compatibility = m_ArchiveHeader.Compatibility;
            var values = new List<object> { m_ArchiveHeader.ArchiveFormatVersion, m_ArchiveHeader.OriginalArchiveName,
                m_ArchiveHeader.CreationDateTime.ToUniversalTime().Ticks, m_ArchiveHeader.FirmwareVersion, compatibility.MinFirmwareVersion,
                compatibility.MaxFirmwareVersion, compatibility.ProductName, compatibility.MinProductVersion, compatibility.MaxProductVersion };

            foreach (var board in compatibility.CompatibleBoard)
                values.AddRange(new object[] { "Board", board.BoardName, board.MinBoardVersion, board.MaxBoardVersion });
            foreach (var info in compatibility.OtherCompatibilityInfo)
                values.AddRange(new object[] { "Other", info.Item1, info.Item2 });
            foreach (var entry in m_ArchiveHeader.FileManifest)
                values.AddRange(new object[] { "File", entry.FilePath, entry.InstallPath, entry.StorageMethod, entry.Size,
                    entry.CompressedSize, entry.ArchiveOffset, entry.Signature });
            return CalcFileSignature(Encoding.UTF8.GetBytes(string.Join("\0", values)));
        }
        /// <summary>Checks the given key with the stored archive header signature</summary>
        /// <param name="signature">A <see cref="string"/> containing the signature of the archive header</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckHeaderSignature(string signature) => CalcHeaderSignature() == signature;
        /// <summary>
        /// Takes the whole file as a byte[]. On .NET Framework a byte[] is limited to about 2 GiB,
        /// half of what a uint Size can describe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CalcFileSignature(byte[] fileData)
        {
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(fileData)).Replace("-", "");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckFileSignature(Stream stream, string signature)
        {
            var data = new MemoryStream();
            stream.CopyTo(data);
            return CheckMemFileSignature(data.ToArray(), signature);
        }
        /// <summary>
        /// In-memory variant of CheckFileSignature. The same byte[] size limit applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckMemFileSignature(byte[] fileData, string signature) => CalcFileSignature(fileData) == signature;

        /// <summary>Queues an error for <see cref="NextError"/></summary>
        /// <returns>false, for the failing method to return</returns>
        protected bool AddError(FirmwareInstallCode code, string supplement, string message)
        {
            m_LastError.Add(new FwErrorInfo(code, supplement, message));
            return false;
        }
        /// <summary>The major.minor.build.rev version a version string starts with, or null</summary>
        protected Version ParseVersion(string version)
        {
            var match = m_RegExVersionFormat.Match(version ?? string.Empty);
            Version result;
            return match.Success && Version.TryParse(match.Value, out result) ? result : null;
        }
        /// <summary>Checks that each version given has the major.minor.build.rev form and that the
        /// minimum is not above the maximum, queuing the error code otherwise</summary>
        private bool CheckVersions(string min, string max, FirmwareInstallCode error)
        {
            foreach (var version in new[] { min, max })
                if (version != null && ParseVersion(version) == null)
                    return AddError(error, version, "The version is not in the major.minor.build.rev form");
            if (min != null && max != null && ParseVersion(min) > ParseVersion(max))
                return AddError(error, min + " > " + max, "The minimum version is above the maximum");
            return true;
        }
        /// <summary>The primary board entry, which is the first of the board list; made when create
        /// is set and the list is empty</summary>
        private FirmwareCompatibilityBoardInfo PrimaryBoard(bool create)
        {
            if (create && CompatibleBoards.Count == 0)
                CompatibleBoards.Add(new FirmwareCompatibilityBoardInfo());
            return CompatibleBoards.Count > 0 ? CompatibleBoards[0] : null;
        }
        /// <summary>Opens the archive file for Create (writing) or Open (reading) and starts its
        /// information anew; a missing path, an archive already open or a file that can't be
        /// opened queues its error</summary>
        private bool OpenArchiveFile(string filePath, FileMode mode, FileAccess access, FirmwareInstallCode error)
        {
            if (string.IsNullOrEmpty(filePath))
                return AddError(FirmwareInstallCode.ValidationArchivePathError, filePath, "No archive path is given");
            if (m_ArchiveFile != null)
                return AddError(FirmwareInstallCode.ValidationArchiveAlreadyOpen, m_ArchivePath, "An archive is already open");
            try
            {
                m_ArchiveFile = new FileStream(filePath, mode, access, access == FileAccess.Read ? FileShare.Read : FileShare.None);
            }
            catch (Exception e)
            {
                return AddError(error, filePath, e.Message);
            }
            ResetArchiveInfo();
            m_ArchivePath = filePath;
            return true;
        }
        /// <summary>Checks the archive is open for writing (Create) or for reading (Open)</summary>
        private bool IsOpenFor(bool writing)
        {
            return (m_ArchiveFile != null && m_ArchiveFile.CanWrite == writing)
                || AddError(FirmwareInstallCode.ValidationArchiveNotOpen, m_ArchivePath, writing ? "No archive is open for writing" : "No archive is open for reading");
        }
        /// <summary>Where a file of the archive is extracted to under basePath, by its archive path</summary>
        protected static string ExtractedPath(string basePath, string filePath)
        {
            return Path.Combine(basePath, filePath.Replace('/', Path.DirectorySeparatorChar));
        }
        /// <summary>Writes an attribute whose value is given; a missing one stays out</summary>
        private static void WriteAttribute(XmlWriter writer, string name, string value)
        {
            if (value != null)
                writer.WriteAttributeString(name, value);
        }
        /// <summary>With <see cref="XmlCryptoKey"/> set, encrypts or decrypts the description document
        /// with AES under the SHA-256 of the key, the IV leading the encrypted bytes; without it the
        /// bytes stay as they are</summary>
        private byte[] CryptDescription(byte[] data, bool encrypt)
        {
            if (m_XmlCryptoKey == null)
                return data;
            using (var aes = Aes.Create())
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(m_XmlCryptoKey));
                if (encrypt)
                    using (var encryptor = aes.CreateEncryptor())
                        return aes.IV.Concat(encryptor.TransformFinalBlock(data, 0, data.Length)).ToArray();
                aes.IV = data.Take(aes.BlockSize / 8).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                    return decryptor.TransformFinalBlock(data, aes.IV.Length, data.Length - aes.IV.Length);
            }
        }
        #endregion
    }
}
