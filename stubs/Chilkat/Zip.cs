// Stands in for Chilkat.Zip (Chilkat .NET zip component): the members ObreLia's TSupportZip calls, done with
// System.IO.Compression. UnlockComponent always refuses (the component's licence check stays in force), and,
// as the component does while it is locked, WriteZipAndClose then writes nothing and returns false; this
// stand-in is not the vendor's component and holds no licence logic of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Chilkat
{
    public class Zip
    {
        private string _zipPath;
        private bool _unlocked;
        private readonly List<string[]> _entries = new List<string[]>();

        /// <summary>Folder that AppendFiles patterns are resolved in; entry names are relative to it.</summary>
        public string AppendFromDir { get; set; } = "";
        public string LastErrorText { get; private set; } = "";

        public bool UnlockComponent(string unlockCode)
        {
            LastErrorText = "UnlockComponent: the component licence is not available here; the unlock code is refused.";
            return _unlocked;
        }

        /// <summary>Starts a new, empty zip that WriteZipAndClose writes to zipPath.</summary>
        public bool NewZip(string zipPath)
        {
            _zipPath = zipPath;
            _entries.Clear();
            return true;
        }

        public bool AppendFiles(string filePattern, bool recurse)
        {
            try
            {
                string dir = string.IsNullOrEmpty(AppendFromDir) ? Directory.GetCurrentDirectory() : AppendFromDir;
                string root = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                foreach (string file in Directory.GetFiles(dir, filePattern, recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    string full = Path.GetFullPath(file);
                    _entries.Add(new[] { full, full.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/') });
                }
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        public bool WriteZipAndClose()
        {
            try
            {
                if (!_unlocked)
                    throw new InvalidOperationException("The component is not unlocked.");
                if (string.IsNullOrEmpty(_zipPath))
                    throw new InvalidOperationException("NewZip was not called");
                if (File.Exists(_zipPath))
                    File.Delete(_zipPath);
                using (var archive = ZipFile.Open(_zipPath, ZipArchiveMode.Create))
                    foreach (var entry in _entries)
                        archive.CreateEntryFromFile(entry[0], entry[1]);
                _entries.Clear();
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }
    }
}
