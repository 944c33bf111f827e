/*
 * Extracts and creates archives, using System.IO.Compression when no password is given and the
 * SevenZip library with 7z.dll when one is. Without a password both directions handle a single
 * file and report failures with the full exception text; with a password they report only the
 * exception message. CreateZipFile reads the archive format from configuration and calls Init7Zip
 * first so the library loads 7z.dll from the assembly folder.
 */
using SevenZip;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;

namespace ZenraFen
{
  public class Seven7ZipCompressor
  {
    public static int CreateFileSelfExtract(string zipFileName, string fileNameToAdd, string folderName = null)
    {
      return 0;
    }

    public static int CreateDirSelfExtract(string zipFileName, string dirNameToAdd, string folderName = null)
    {
      return 0;
    }

    public static bool ExtractFile(string zipFileName, string dirToExtract, string zipPassword, ref string unzippedFile, ref string msg)
    {
      if (string.IsNullOrEmpty(zipPassword))
      {
        if (!Directory.Exists(dirToExtract))
          Directory.CreateDirectory(dirToExtract);

        try
        {
          // The root gets a trailing separator so a sibling such as C:\outX does not pass the
          // prefix test for C:\out.
          string extractRoot = Path.GetFullPath(dirToExtract);
          if (!extractRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
            extractRoot += Path.DirectorySeparatorChar;

          using (ZipArchive archive = ZipFile.OpenRead(zipFileName))
          {
            for (int i = 0; i < archive.Entries.Count; i++)
            {
              // An entry whose resolved path leaves the extraction root, e.g. ..\a.txt, throws,
              // and the method returns false.
              string entryPath = Path.GetFullPath(Path.Combine(dirToExtract, archive.Entries[i].FullName));
              if (!entryPath.StartsWith(extractRoot, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Archive entry '" + archive.Entries[i].FullName + "' is outside the extraction folder.");
              unzippedFile = Path.Combine(dirToExtract, archive.Entries[i].FullName);
              using (Stream input = archive.Entries[i].Open())
              using (FileStream output = new FileStream(unzippedFile, FileMode.Create))
              {
                input.CopyTo(output);
                // Only the first entry is written; the break leaves the loop after it, so
                // unzippedFile names that entry.
                break;
              }
            }
          }
          return true;
        }
        catch (Exception ex)
        {
          msg = ex.ToString();
          return false;
        }
      }

      try
      {
        using (SevenZipExtractor extr = 
          ! string.IsNullOrEmpty(zipPassword) ? new SevenZipExtractor(zipFileName, zipPassword) :
                                                  new SevenZipExtractor(zipFileName))
        {
          if (!Directory.Exists(dirToExtract))
            Directory.CreateDirectory(dirToExtract);

          // Extracts every entry, then reports the first file found directly in dirToExtract, or
          // null when it holds none.
          extr.ExtractFiles(dirToExtract, 0);
          unzippedFile = Directory.GetFiles(dirToExtract).FirstOrDefault();
          return true;
        }
      }
      catch (Exception ex)
      {
        msg = ex.Message;
        return false;
      }
    }

    public static bool CreateZipFileUnderRoot(string zipFileName, string fileNameToAdd, string password, ref string msg)
    {
      // Passes the path root of zipFileName, e.g. C:\ for C:\out\a.zip, as the folder argument.
      string dir = Path.GetPathRoot(zipFileName);
      return CreateZipFile(zipFileName, fileNameToAdd, dir, password, ref msg);
    }

    public static bool CreateZipFile(string zipFileName, string fileNameToAdd, string folderName, string password, ref string msg)
    {
      if (string.IsNullOrEmpty(password))
      {
        try
        {
          // FileMode.Create replaces an existing archive, and the entry is named by the file name
          // alone, with no folders.
          using (FileStream zipToOpen = new FileStream(zipFileName, FileMode.Create))
          {
            using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
            {
              ZipArchiveEntry entry = archive.CreateEntryFromFile(fileNameToAdd, Path.GetFileName(fileNameToAdd));
            }
          }
          return true;
        }
        catch (Exception ex)
        {
          msg = ex.ToString();
          return false;
        }
      }

      Init7Zip();
      string algorithm = "zip";
      XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.Configuration, CONFIGURATION_PARAMS.ArchiveAlgorithm, out algorithm);
      // A null or empty setting, or any value other than 7zip in any letter case, gives a Zip
      // archive; 7zip gives a 7z archive with LZMA2. Both use the Ultra level, AES-256 and no
      // folder structure.
      var compressor =
        string.IsNullOrEmpty(algorithm) || ! algorithm.ToLower().Equals("7zip") ?     
        new SevenZipCompressor()
        {
          CompressionLevel = SevenZip.CompressionLevel.Ultra,
          CompressionMethod = CompressionMethod.Default,
          ArchiveFormat = OutArchiveFormat.Zip,
          DirectoryStructure = false,
          EncryptHeaders = true,
          CompressionMode = SevenZip.CompressionMode.Create,
          ZipEncryptionMethod = ZipEncryptionMethod.Aes256
        }
        :
      new SevenZipCompressor()
      {
        CompressionLevel = SevenZip.CompressionLevel.Ultra,
        CompressionMethod = CompressionMethod.Lzma2,
        ArchiveFormat = OutArchiveFormat.SevenZip,
        DirectoryStructure = false,
        EncryptHeaders = true,
        CompressionMode = SevenZip.CompressionMode.Create,
        ZipEncryptionMethod = ZipEncryptionMethod.Aes256
      };

      var file = new[] { fileNameToAdd };
      var zipFile = zipFileName;
      try
      {
        if (!string.IsNullOrEmpty(password))
          compressor.CompressFilesEncrypted(zipFile, password, file);

        else
          compressor.CompressFiles(zipFile, file);
      }
      catch (Exception ex)
      {
        msg = ex.Message;
        return false;
      }
      return true;
    }

    public static bool Init7Zip()
    {
      // Both the compressor and the extractor are pointed at 7z.dll in the assembly folder, and
      // the method always returns true.
      string dllPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "7z.dll");
      SevenZipCompressor.SetLibraryPath(dllPath);
      SevenZipExtractor.SetLibraryPath(dllPath);
      return true;
    }
  }
}
