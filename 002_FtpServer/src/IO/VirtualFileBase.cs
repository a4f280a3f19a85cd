/*
 * Holds the name, full name and last-modified time of an entry listed by a virtual file store. A
 * derived class sets all three once through the protected constructor, and they are exposed
 * read-only afterwards.
 */
namespace FtpServer.IO
{
    using System;

    public abstract class VirtualFileBase
    {
        private string name;
        private string fullname;
        private DateTime lastModified;

        protected VirtualFileBase(string name, string fullname, DateTime lastModified)
        {
            this.name = name;
            this.fullname = fullname;
            this.lastModified = lastModified;
        }

        public string Name
        {
            get { return this.name; }
        }

        public string FullName
        {
            get { return this.fullname; }
        }

        public DateTime LastModified
        {
            get { return this.lastModified; }
        }
    }
}
