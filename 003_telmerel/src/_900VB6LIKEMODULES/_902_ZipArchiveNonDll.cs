using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace _900VB6LIKEMODULES
{
    /// <summary>
    /// Zip file access without an extra DLL (System.IO.Compression): OpenOnFile, then the file
    /// entries through Files. Folder entries are not listed.
    /// </summary>
    public class _902_ZipArchiveNonDll : IDisposable
    {
        private readonly ZipArchive zip;

        private _902_ZipArchiveNonDll(ZipArchive z) { zip = z; }

        // streaming is part of the callers' signature; entries are always read from the file as opened.
        public static _902_ZipArchiveNonDll OpenOnFile(string path, FileMode mode, FileAccess access, FileShare share, bool streaming)
        {
            var fs = new FileStream(path, mode, access, share);
            try { return new _902_ZipArchiveNonDll(new ZipArchive(fs, access == FileAccess.Read ? ZipArchiveMode.Read : ZipArchiveMode.Update)); }
            catch (Exception) { fs.Dispose(); throw; }
        }

        public IEnumerable<ZipFileInfo> Files
        {
            get
            {
                foreach (ZipArchiveEntry e in zip.Entries)
                    if (e.Name.Length > 0) yield return new ZipFileInfo(e);
            }
        }

        public void Dispose() { zip.Dispose(); }

        public class ZipFileInfo
        {
            private readonly ZipArchiveEntry entry;

            internal ZipFileInfo(ZipArchiveEntry e) { entry = e; }

            /// <summary>Path inside the archive, e.g. "folder/file.exe".</summary>
            public string Name { get { return entry.FullName; } }

            public Stream GetStream(FileMode mode, FileAccess access) { return entry.Open(); }
        }
    }
}
