using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace NDEngine.Utils
{


    public class Zipper
    {
        /// <summary>
        /// Compress the files in the nominated directory.
        /// </summary>
        /// <param name="DirectoryPath">Path to the directory.</param>
        /// <param name="OutputFilePath">Name and path of the result zip file.</param>
        /// <param name="Password">Password for the zip file.</param>
        /// <param name="CompressionLevel">Deflate compression level 0-9.</param>
        public static void CompressDirectoryWithPassword(string DirectoryPath, string OutputFilePath, string Password = null, int CompressionLevel = 9)
        {
            try
            {
                string[] filenames = Directory.GetFiles(DirectoryPath);
                // File.Create overwrites any existing output. Only the top-level files of the
                // directory are included.
                using (ZipOutputStream OutputStream = new ZipOutputStream(File.Create(OutputFilePath)))
                {
                    OutputStream.Password = Password;
                    // The level must be between 0 and 9; otherwise the exception is swallowed by
                    // the catch below.
                    OutputStream.SetLevel(CompressionLevel);
                    byte[] buffer = new byte[4096];
                    foreach (string file in filenames)
                    {
                        // Using GetFileName makes the result compatible with XP
                        // as the resulting path is not absolute.
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file));

                        // Setup the entry data as required.

                        // Crc and size are handled by the library for seakable streams
                        // so no need to do them here.

                        // Could also use the last write time or similar for the file.
                        entry.DateTime = DateTime.Now;
                        OutputStream.PutNextEntry(entry);
                        using (FileStream fs = File.OpenRead(file))
                        {
                            int sourceBytes;
                            // The last Read returns 0, so one zero-length Write follows, which
                            // adds no data.
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                OutputStream.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }
                    // Finish/Close arent needed strictly as the using statement does this automatically
                    // Finish is important to ensure trailing information for a Zip file is appended.  Without this
                    // the created file would be invalid.
                    OutputStream.Finish();

                    // Close is important to wrap things up and unlock the file.
                    OutputStream.Close();

                    Console.WriteLine("Files successfully compressed");
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console. The caller cannot tell whether an
                // archive was produced, and a partial file may remain.
                Console.WriteLine("Exception during processing {0}", ex);
                // No need to rethrow the exception as for our purposes its handled.
            }
        }

        /// <summary>
        /// Compress the selected file in the nominated directory.
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <param name="OutputFilePath">Name and path of the result zip file.</param>
        /// <param name="Password">Password for the zip file.</param>
        /// <param name="CompressionLevel">Deflate compression level 0-9.</param>
        public static void CompressFileWithPassword(string filePath, string OutputFilePath, string Password = null, int CompressionLevel = 9)
        {
            try
            {
                using (ZipOutputStream OutputStream = new ZipOutputStream(File.Create(OutputFilePath)))
                {
                    OutputStream.Password = Password;
                    OutputStream.SetLevel(CompressionLevel);
                    byte[] buffer = new byte[4096];

                    // Using GetFileName makes the result compatible with XP
                    // as the resulting path is not absolute.
                    ZipEntry entry = new ZipEntry(Path.GetFileName(filePath));

                    // Setup the entry data as required.

                    // Crc and size are handled by the library for seakable streams
                    // so no need to do them here.

                    // Could also use the last write time or similar for the file.
                    entry.DateTime = DateTime.Now;
                    OutputStream.PutNextEntry(entry);
                    using (FileStream fs = File.OpenRead(filePath))
                    {
                        int sourceBytes;
                        do
                        {
                            sourceBytes = fs.Read(buffer, 0, buffer.Length);
                            OutputStream.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);
                    }

                    // Finish/Close arent needed strictly as the using statement does this automatically
                    // Finish is important to ensure trailing information for a Zip file is appended.  Without this
                    // the created file would be invalid.
                    OutputStream.Finish();

                    // Close is important to wrap things up and unlock the file.
                    OutputStream.Close();

                    Console.WriteLine("Files successfully compressed");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception during processing {0}", ex);
                // No need to rethrow the exception as for our purposes its handled.
            }
        }

        /// <summary>
        /// Extracts every file entry under OutputFolder and returns the path of the first file
        /// written. It returns null when nothing was written or on any error, even after some files
        /// were already extracted.
        /// </summary>
        public static void ExtractZipContent(string FileZipPath, string password, string OutputFolder, ref string firstOuterFile)
        {
            ZipFile file = null;
            firstOuterFile = null;
            try
            {
                FileStream fs = File.OpenRead(FileZipPath);
                file = new ZipFile(fs);

                if (!String.IsNullOrEmpty(password))
                {
                    // AES encrypted entries are handled automatically
                    file.Password = password;
                }

                foreach (ZipEntry zipEntry in file)
                {
                    if (!zipEntry.IsFile)
                    {
                        // Ignore directories
                        continue;
                    }

                    String entryFileName = zipEntry.Name;

                    // The unpacked length is available in the zipEntry.Size property.

                    byte[] buffer = new byte[4096];     // 4K is optimum
                    // The entry stream is opened before the path check, so a skipped entry still
                    // has an unread stream that is not closed here.
                    Stream zipStream = file.GetInputStream(zipEntry);

                    string fullZipToPath = Path.Combine(OutputFolder, entryFileName);
                    // Entries whose resolved path falls outside OutputFolder, such as names
                    // containing "..", are skipped.
                    if (!IsInsideFolder(OutputFolder, fullZipToPath))
                    {
                        // Skip entries that would land outside the output folder
                        continue;
                    }
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    if (directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);

                    // Unzip file in buffered chunks. This is just as fast as unpacking
                    // to a buffer the full size of the file, but does not waste memory.
                    // The "using" will close the stream even if an exception occurs.
                    using (FileStream streamWriter = File.Create(fullZipToPath))
                    {
                        ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zipStream, streamWriter, buffer);
                    }
                    if (firstOuterFile == null)
                        firstOuterFile = fullZipToPath;
                }
            }
            catch (Exception)
            {
                firstOuterFile = null;
            }
            finally
            {
                if (file != null)
                {
                    // Set before Close so that the FileStream opened above is closed with the
                    // archive.
                    file.IsStreamOwner = true; // Makes close also shut the underlying stream
                    file.Close(); // Ensure we release resources
                }
            }
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string baseFull = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            // The base path ends in a separator, so a sibling folder like "out2" does not match
            // "out". The comparison ignores case.
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
    }
}
