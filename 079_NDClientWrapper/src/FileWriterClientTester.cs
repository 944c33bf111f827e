/*
 * Writes client session output to a text file named after the given output name, under the user's
 * application-data folder, appending across runs. The constructor opens the file and writes a
 * banner with the current time. UptateText then streams raw text, and UpdateTextResult writes a
 * closing result block and flushes. Every write first checks the dispose flag, so after a failed
 * constructor or after Cleanup/Dispose the writes do nothing. Dispose, Cleanup and the finalizer
 * share that flag, so the streams are released at most once.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NDClientWrapper
{
    class FileWriterClientTester : IClientOutput, IDisposable
    {
        private FileStream _fileStream;
        private StreamWriter _streamWriter;

        private bool _isDisposed;

        public FileWriterClientTester(string outputName)
        {
            try
            {
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string pathVariable = folderPath + @"\Solbetia\ND\log\CLI_ClientLogs\";
                if (!Directory.Exists(pathVariable))
                {
                    Directory.CreateDirectory(pathVariable);
                }

                // Each character not allowed in a file name becomes an underscore, so "a/b:c"
                // becomes "a_b_c".
                outputName = new string(outputName.Select(ch => Path.GetInvalidFileNameChars().ToList().Contains(ch) ? '_' : ch).ToArray());
                // Keeps the full path under 260 characters: if folder plus ".txt" takes 100
                // characters, the name is cut to 159, giving a 259-character path.
                if ((pathVariable + outputName + ".txt").Length >= 260) //MAX_PATH=260
                {
                    outputName = outputName.Substring(0, 260 - (pathVariable + ".txt").Length - 1);
                }
                // Append mode creates the file if absent and otherwise writes at its end, so
                // sessions with the same name share one log.
                _fileStream = File.Open(pathVariable + outputName + ".txt", FileMode.Append);
                _streamWriter = new StreamWriter(_fileStream);
                _streamWriter.WriteLine();
                _streamWriter.WriteLine("************************************************************************************");
                _streamWriter.WriteLine(DateTime.Now.ToString());
                _streamWriter.WriteLine("************************************************************************************");
            }
            catch (Exception ea)
            {
                // On failure the instance is disposed, so later writes are ignored.
                MessageBox.Show(ea.Message);
                Dispose();
            }
        }

        #region IClientOutput Members

        /// <summary>
        /// The color is ignored, and text is written with no line break and no flush, so it may
        /// stay buffered until UpdateTextResult or Dispose.
        /// </summary>
        public void UptateText(string data, Color color)
        {
            if (!_isDisposed)
            {
                _streamWriter.Write(data);
            }
        }

        public void UpdateTextResult(string str)
        {
            if (!_isDisposed)
            {
                _streamWriter.WriteLine();
                _streamWriter.WriteLine("************************************************************************************");
                _streamWriter.WriteLine("************************          FINAL RESULT              ************************");
                _streamWriter.WriteLine("************************************************************************************");
                _streamWriter.WriteLine(str);
                _streamWriter.WriteLine("************************************************************************************");
                _streamWriter.WriteLine(DateTime.Now.ToString() + "\t\tEND FINAL RESULT            ************************");
                _streamWriter.WriteLine("************************************************************************************");
                // Pushes the result block and all earlier buffered text to disk while the file
                // stays open.
                _streamWriter.Flush();
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Cleanup function for the instance of FileWriterClientTester. Closes all opened streams etc.
        /// </summary>
        public void Cleanup()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (!_isDisposed)
            {
                // Set before releasing, so a repeat call or the finalizer skips the release.
                _isDisposed = true;
                if (_streamWriter != null)
                {
                    // The writer is disposed before the stream it wraps, so its pending text is
                    // flushed first.
                    _streamWriter.Dispose();
                }
                if (_fileStream != null)
                {
                    _fileStream.Dispose();
                }
                GC.SuppressFinalize(this);
            }
        }

        ~FileWriterClientTester()
        {
            if (!_isDisposed)
                Dispose();
        }

        #endregion
    }
}
