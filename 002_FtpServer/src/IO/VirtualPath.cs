namespace FtpServer.IO
{
    /// <summary>
    /// Static helpers for joining and normalising virtual paths.
    /// </summary>
    public static class VirtualPath
    {
        /// <summary>
        /// Joins a directory and a relative or absolute "/" separated path and resolves "." and
        /// ".."; the result is absolute and never climbs above "/".
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            var path = string.IsNullOrEmpty(path2) ? path1 : path2.StartsWith("/") ? path2 : path1 + "/" + path2;
            var parts = new System.Collections.Generic.List<string>();

            foreach (var part in (path ?? string.Empty).Split('/'))
            {
                if (part == "..")
                {
                    if (parts.Count > 0)
                        parts.RemoveAt(parts.Count - 1);
                }
                else if (part.Length > 0 && part != ".")
                    parts.Add(part);
            }
            return "/" + string.Join("/", parts);
        }

        /// <summary>
        /// The canonical form of a directory: absolute, resolved, without a trailing "/" but for
        /// the root.
        /// </summary>
        public static string NormalizeDirectory(string path)
        {
            return Combine("/", path);
        }
    }
}
