/*
 * Deletes files named by patterns in two list files under db\files beside the assembly: one list
 * applies to the assembly directory, the other to the given favorites path. Each line is a search
 * pattern matched in all subfolders, and a list file is deleted after it is processed, so its
 * patterns run only once.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ZenraFen
{
  internal class ElterixFilesCleanupHelper
  {
    private const string FilesToDelete = "filestodelete.txt";
    private const string FilesToDeleteFavorites = "filesToDeleteFavorites.txt";

    public static bool DeleteFiles(string favoritesPath)
    {
      string moduleDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      string inputFile = Path.Combine(moduleDirectory, @"db\files", FilesToDelete);
      string inputFileFavorites = Path.Combine(moduleDirectory, @"db\files", FilesToDeleteFavorites);
      DeleteFiles(inputFile, moduleDirectory);
      DeleteFiles(inputFileFavorites, favoritesPath);
      return true;
    }
    private static void DeleteFiles(string listFile, string filePath)
    {
      if (!File.Exists(listFile))
        return;

      string[] files = null;
      using (StreamReader sr = File.OpenText(listFile))
      {
        string s = String.Empty;
        while ((s = sr.ReadLine()) != null)
        {
          try
          {
            // A line that is not a valid pattern, or a missing search folder, skips just that
            // line; failed deletes are ignored.
            files = Directory.GetFiles(filePath, s.Trim(), SearchOption.AllDirectories);
          }
          catch (Exception)
          {
            continue;
          }
          files.ToList().ForEach(file =>
          {
            try
            {
              if (File.Exists(file))
                File.Delete(file);
            }
            catch (Exception)
            {
            }
          });
        }
      }

      // Runs after the using block has closed the reader, so the list file is no longer held open.
      if (File.Exists(listFile))
        File.Delete(listFile);
    }
  }
}
