/*
 * Declares the storage operations an FTP server needs, each taking "/"-separated virtual paths
 * rather than real ones. Derived stores implement every operation, and List returns
 * VirtualFileBase entries for a directory.
 */
namespace FtpServer.IO
{
    using System.Collections.Generic;
    using System.IO;

    public abstract class VirtualFileStore
    {
        /// <summary>
        /// The location in real storage that the virtual root "/" maps to.
        /// </summary>
        public abstract string BasePath { get; set; }
        public abstract bool CreateDirectory(string virtualPath);
        public abstract Stream CreateFile(string virtualPath);
        public abstract bool DeleteDirectory(string virtualPath, bool recursive);
        public abstract bool DeleteFile(string virtualPath);
        public abstract bool DirectoryExists(string virtualPath);
        public abstract bool FileExists(string virtualPath);
        public abstract IList<VirtualFileBase> List(string virtualPath);
        /// <summary>
        /// Unlike CreateFile, this takes the standard System.IO mode, access and share flags, so
        /// callers choose how the file is opened.
        /// </summary>
        public abstract Stream OpenFile(string virtualPath, FileMode mode, FileAccess access, FileShare share);
        public abstract bool Rename(string sourceVirtualPath, string destinationVirtualPath);
    }
}
