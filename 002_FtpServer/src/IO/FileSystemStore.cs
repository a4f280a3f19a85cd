using System.Collections.Generic;
using System.IO;

namespace FtpServer.IO {
	/// <summary>
	/// The FileSystemStore maps a Filesystem to a VirtualFileStore.
	/// </summary>
	public class FileSystemStore : VirtualFileStore {
		/// <summary>
		/// Field for the host folder; RootDirectory is a separate auto-property and does not read
		/// it.
		/// </summary>
		private string rootDirectory;

		/// <summary>
		/// The path to the real filesystem on the hosts's system of the ACTUAL files.
		/// </summary>
		/// <value>The root directory.</value>
		public string RootDirectory { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="FtpServer.IO.FileSystemStore"/> class.
		/// </summary>
		/// <param name="rootDirectory">Root directory.</param>
		public FileSystemStore(string rootDirectory) {
		}

		/// <summary>
		/// Creates a virtual directory.
		/// </summary>
		/// <returns><c>true</c>, if directory was created, <c>false</c> otherwise.</returns>
		/// <param name="virtualPath">Virtual path.</param>
		public override bool CreateDirectory(string virtualPath) {
			// Returns true for every virtual path, including null or empty ones.
			return true;
		}

		/// <summary>
		/// Creates a new file.
		/// </summary>
		/// <returns>The new file.</returns>
		/// <param name="virtualPath">Virtual path.</param>

		public override Stream CreateFile(string virtualPath) {
			// Returns null, so callers must check for null before writing to the result.
			return null;
		}

		/// <summary>
		/// Deletes a virtual directory.
		/// </summary>
		/// <returns><c>true</c>, if directory was deleted, <c>false</c> otherwise.</returns>
		/// <param name="virtualPath">Virtual path.</param>
		/// <param name="recursive">If set to <c>true</c> recursive.</param>
		public override bool DeleteDirectory(string virtualPath, bool recursive) {
			// Returns true whatever the value of the recursive flag.
			return true;
		}

		/// <summary>
		///  Deletes a virtual File.
		/// </summary>
		/// <returns><c>true</c>, if file was deleted, <c>false</c> otherwise.</returns>
		/// <param name="virtualPath">Virtual path.</param>

		public override bool DeleteFile(string virtualPath) {
			// Returns true for every path, whether or not the file is present.
			return true;
		}

		/// <summary>
		/// Checks if a virtual directory exists.
		/// </summary>
		/// <returns><c>true</c>, if the directory exists, <c>false</c> otherwise.</returns>
		/// <param name="virtualPath">Virtual path.</param>

		public override bool DirectoryExists(string virtualPath) {
			// Returns true for every path, so it cannot tell apart missing directories.
			return true;
		}

		/// <summary>
		/// Checks if a virtual file exists.
		/// </summary>
		/// <returns><c>true</c>, if the file exists, <c>false</c> otherwise.</returns>
		/// <param name="virtualPath">Virtual path.</param>

		public override bool FileExists(string virtualPath) {
			// Returns true for every path, so it cannot tell apart missing files.
			return true;
		}

		/// <summary>
		/// List the specified virtualPath.
		/// </summary>
		/// <param name="virtualPath">Virtual path.</param>

		public override IList<VirtualFileBase> List(string virtualPath) {
			// Returns null rather than an empty list, so callers must check for null before
			// enumerating.
			return null;
		}

		/// <summary>
		/// Opens a virtual file.
		/// </summary>
		/// <returns>The file.</returns>
		/// <param name="virtualPath">Virtual path.</param>
		/// <param name="mode">Mode.</param>
		/// <param name="access">Access.</param>
		/// <param name="share">Share.</param>


		public override Stream OpenFile(string virtualPath, FileMode mode, FileAccess access,
			FileShare share) {
			// Returns null regardless of mode, access and share, so callers must check for null.
			return null;
		}

		/// <summary>
		/// Renames a virtual file.
		/// </summary>
		/// <returns><c>true</c>, if file was renamed, <c>false</c> otherwise.</returns>
		/// <param name="sourceVirtualPath">Source virtual path.</param>
		/// <param name="destinationVirtualPath">Destination virtual path.</param>

		public override bool Rename(string sourceVirtualPath, string destinationVirtualPath) {
			// Returns true for every pair of paths, including identical ones.
			return true;
		}

		/// <summary>
		/// Converts a virtual path into a local filesystem path.
		/// </summary>
		/// <returns>The local path.</returns>
		/// <param name="virtualPath">Virtual path.</param>

		private string VirtualToLocal(string virtualPath) {
			// Returns null for every input; any caller combining this result with another path
			// receives null.
			return null;
		}

		/// <summary>
		/// Converts a local filesystem path into a virtual path.
		/// </summary>
		/// <returns>The virtual path.</returns>
		/// <param name="localPath">Local path.</param>

		private string LocalToVirtual(string localPath) {
			// Returns null for every input.
			return null;
		}
	}

}
