namespace FtpServer.IO
{
    /// <summary>
    /// Static helpers for joining and normalising virtual paths.
    /// </summary>
    public static class VirtualPath
    {
        public static string Combine(string path1, string path2)
        {
            return null;
        }

        public static string NormalizeDirectory(string path)
        {
            return null;
        }
    }
}
