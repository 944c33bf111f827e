/*
 * Writes a session log for one CLI client to a text file under the roaming application-data
 * folder. The file is opened in append mode, so sessions pile up in the same file. A timestamp
 * banner marks the start of each session. UptateText writes raw output without flushing.
 * UpdateTextResult writes a framed final result with an end timestamp and flushes. Any failure
 * during setup disposes the instance, and after that every write is ignored.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace NDClientWrapper;

internal class FileWriterClientTester : IClientOutput, IDisposable
{
    private FileStream _fileStream;
    private StreamWriter _streamWriter;

    private bool _isDisposed;

    public FileWriterClientTester(string outputName)
    {
        // On any failure the instance is disposed, so later writes are ignored.
        try
        {
            var root = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string dir = root + @"\Solbetia\ND\log\CLI_ClientLogs\";
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            // Each character not allowed in a file name becomes '_', so "a/b" gives "a_b".
            outputName = new string(outputName.Select(ch => Path.GetInvalidFileNameChars().ToList().Contains(ch) ? '_' : ch).ToArray());

            // The name is cut to leave 259 characters in all: if dir plus ".txt" is 100
            // characters, the name keeps 159. If dir alone is too long, the length is negative,
            // Substring throws and the catch disposes.
            if ((dir + outputName + ".txt").Length >= 260)  // Max path length
                outputName = outputName.Substring(0, 260 - (dir + ".txt").Length - 1);

            string filePath = dir + outputName + ".txt";


            // Append creates the file when it does not exist and writes after any earlier content.
            _fileStream = File.Open(filePath, FileMode.Append);
            _streamWriter = new StreamWriter(_fileStream);

            #region Early write 
            _streamWriter.WriteLine();
            _streamWriter.WriteLine("************************************************************************************");
            _streamWriter.WriteLine(DateTime.Now.ToString());
            _streamWriter.WriteLine("************************************************************************************");

            #endregion

        }
        catch (Exception)
        {
            Dispose();
        }
    }
    /// <summary>
    /// The color argument is not used, and text stays buffered until UpdateTextResult or Dispose.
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
            _streamWriter.Flush();
        }
    }

    public void Cleanup()
    {
        Dispose();
    }

    public void Dispose()
    {
        if (!_isDisposed)
        {
            _isDisposed = true;

            // The writer is disposed first so its buffer is flushed into the stream before the
            // stream closes.
            if (_streamWriter != null)
            {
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
        {
            Dispose();
        }
    }
}
