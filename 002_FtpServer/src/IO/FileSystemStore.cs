using System;
using System.Collections.Generic;
using System.IO;

namespace FtpServer.IO {
	/// <summary>
	/// The FileSystemStore maps a Filesystem to a VirtualFileStore.
	/// </summary>
	public class FileSystemStore : VirtualFileStore {
		/// <summary>
		/// Field for the host folder, as a full path; RootDirectory and BasePath read it.
		/// </summary>
		private string rootDirectory;

		/// <summary>
		/// The path to the real filesystem on the hosts's system of the ACTUAL files.
		/// </summary>
		/// <value>The root directory.</value>
		public string RootDirectory { get { return rootDirectory; } }

		/// <summary>
		/// Initializes a new instance of the <see cref="FtpServer.IO.FileSystemStore"/> class.
		/// </summary>
		/// <param name="rootDirectory">Root directory.</param>
		public FileSystemStore(string rootDirectory) {
			this.rootDirectory = Path.GetFullPath(rootDirectory);
		}

		/// <summary>
		/// The host folder that the virtual root "/" maps to; the same value as RootDirectory.
		/// </summary>
		public override string BasePath {
			get { return rootDirectory; }
			set { rootDirectory = Path.GetFullPath(value); }
		}

		/// <summary>
		/// Creates a virtual directory.
		/// </summary>
		/// <returns><c>true</c>, if directory was created, <c>false</c> otherwise.</returns>
		/// <param name="virtualPath">Virtual path.</param>
		public override bool CreateDirectory(string virtualPath) {
			if (DirectoryExists(virtualPath))
				return false;
			try {
				Directory.CreateDirectory(VirtualToLocal(virtualPath));
				return true;
			} catch (Exception e) when (IsStoreError(e)) {
				return false;
			}
		}

		/// <summary>
		/// Creates a new file.
		/// </summary>
		/// <returns>The new file.</returns>
		/// <param name="virtualPath">Virtual path.</param>

		public override Stream CreateFile(string virtualPath) {
			return OpenFile(virtualPath, FileMode.Create, FileAccess.Write, FileShare.None);
		}

		/// <summary>
		/// Deletes a virtual directory.
		/// </summary>
		/// <returns><c>true</c>, if directory was deleted, <c>false</c> otherwise.</returns>
		/// <param name="virtualPath">Virtual path.</param>
		/// <param name="recursive">If set to <c>true</c> recursive.</param>
		public override bool DeleteDirectory(string virtualPath, bool recursive) {
			try {
				Directory.Delete(VirtualToLocal(virtualPath), recursive);
				return true;
			} catch (Exception e) when (IsStoreError(e)) {
				return false;
			}
		}

		/// <summary>
		///  Deletes a virtual File.
		/// </summary>
		/// <returns><c>true</c>, if file was deleted, <c>false</c> otherwise.</returns>
		/// <param name="virtualPath">Virtual path.</param>

		public override bool DeleteFile(string virtualPath) {
			if (!FileExists(virtualPath))
				return false;
			try {
				File.Delete(VirtualToLocal(virtualPath));
				return true;
			} catch (Exception e) when (IsStoreError(e)) {
				return false;
			}
		}

		/// <summary>
		/// Checks if a virtual directory exists.
		/// </summary>
		/// <returns><c>true</c>, if the directory exists, <c>false</c> otherwise.</returns>
		/// <param name="virtualPath">Virtual path.</param>

		public override bool DirectoryExists(string virtualPath) {
			return Directory.Exists(VirtualToLocal(virtualPath));
		}

		/// <summary>
		/// Checks if a virtual file exists.
		/// </summary>
		/// <returns><c>true</c>, if the file exists, <c>false</c> otherwise.</returns>
		/// <param name="virtualPath">Virtual path.</param>

		public override bool FileExists(string virtualPath) {
			return File.Exists(VirtualToLocal(virtualPath));
		}

		/// <summary>
		/// List the specified virtualPath.
		/// </summary>
		/// <param name="virtualPath">Virtual path.</param>

		public override IList<VirtualFileBase> List(string virtualPath) {
			// A file lists as itself; a path that does not exist gives null.
			var localPath = VirtualToLocal(virtualPath);
			var entries = new List<VirtualFileBase>();
			if (File.Exists(localPath)) {
				var file = new FileInfo(localPath);
				entries.Add(new VirtualFile(file.Name, LocalToVirtual(file.FullName), file.LastWriteTime, file.Length));
				return entries;
			}
			if (!Directory.Exists(localPath))
				return null;
			var directory = new DirectoryInfo(localPath);
			foreach (var subdirectory in directory.GetDirectories())
				entries.Add(new VirtualDirectory(subdirectory.Name, LocalToVirtual(subdirectory.FullName), subdirectory.LastWriteTime));
			foreach (var file in directory.GetFiles())
				entries.Add(new VirtualFile(file.Name, LocalToVirtual(file.FullName), file.LastWriteTime, file.Length));
			return entries;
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
			// Null when the file can't be opened as asked.
			try {
				return File.Open(VirtualToLocal(virtualPath), mode, access, share);
			} catch (Exception e) when (IsStoreError(e)) {
				return null;
			}
		}

		/// <summary>
		/// Renames a virtual file.
		/// </summary>
		/// <returns><c>true</c>, if file was renamed, <c>false</c> otherwise.</returns>
		/// <param name="sourceVirtualPath">Source virtual path.</param>
		/// <param name="destinationVirtualPath">Destination virtual path.</param>

		public override bool Rename(string sourceVirtualPath, string destinationVirtualPath) {
			var source = VirtualToLocal(sourceVirtualPath);
			var destination = VirtualToLocal(destinationVirtualPath);
			try {
				if (File.Exists(source))
					File.Move(source, destination);
				else
					Directory.Move(source, destination);
				return true;
			} catch (Exception e) when (IsStoreError(e)) {
				return false;
			}
		}

		/// <summary>
		/// The failures of the host's filesystem that the store answers with false or null.
		/// </summary>
		private static bool IsStoreError(Exception e) {
			return e is IOException || e is UnauthorizedAccessException || e is NotSupportedException;
		}

		/// <summary>
		/// Converts a virtual path into a local filesystem path.
		/// </summary>
		/// <returns>The local path.</returns>
		/// <param name="virtualPath">Virtual path.</param>

		private string VirtualToLocal(string virtualPath) {
			// The virtual path is resolved against "/" first, with the host's separator read as "/",
			// and appended to the root, so neither ".." nor a drive name can leave the root.
			var relative = VirtualPath.Combine("/", virtualPath?.Replace(Path.DirectorySeparatorChar, '/')).TrimStart('/');
			return rootDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + relative.Replace('/', Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// Converts a local filesystem path into a virtual path.
		/// </summary>
		/// <returns>The virtual path.</returns>
		/// <param name="localPath">Local path.</param>

		private string LocalToVirtual(string localPath) {
			var relative = Path.GetFullPath(localPath).Substring(rootDirectory.Length);
			return VirtualPath.Combine("/", relative.Replace(Path.DirectorySeparatorChar, '/'));
		}
	}

}
