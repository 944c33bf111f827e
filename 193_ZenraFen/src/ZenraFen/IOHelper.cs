/*
 * Thin wrappers over File.ReadAllText and File.WriteAllText that return true; any I/O exception
 * reaches the caller, so false is never returned.
 */
using System.Text;
using System.IO;

namespace ZenraFen
{
  public class IOHelper
  {
    public static bool FileReadAllText(string path, ref string text)
    {
      text = File.ReadAllText(path);
      return true;
    }

    public static bool FileReadAllTextASCII(string path, ref string text)
    {
      text = File.ReadAllText(path, Encoding.ASCII);
      return true;
    }

    public static bool FileReadAllTextUTF8(string path, ref string text)
    {
      text = File.ReadAllText(path, Encoding.UTF8);
      return true;
    }

    /// <summary>
    /// Encoding.Default is the platform default encoding, so text written by
    /// FileWriteAllTextDefault reads back the same way here.
    /// </summary>
    public static bool FileReadAllTextDefault(string path, ref string text)
    {
      text = File.ReadAllText(path, Encoding.Default);
      return true;
    }

    public static bool FileWriteAllText(string path, string text)
    {
      File.WriteAllText(path, text);
      return true;
    }

    public static bool FileWriteAllTextDefault(string path, string text)
    {
      File.WriteAllText(path, text, Encoding.Default);
      return true;
    }
  }
}
