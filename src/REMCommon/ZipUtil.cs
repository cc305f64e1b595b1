using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace REMCommon
{
  public static class ZipUtil
  {
    /// <summary>
    /// Method zip list of files
    /// </summary> 
    /// <param name="sourceFiles">Arry of string contained list of file names to compress</param>
    /// <param name="outPutFileName">string to save zip</param>
    public static bool ZipFiles(string[] sourceFiles, string outPutFileName)
    {
      // Writes a new archive, replacing any existing file at outPutFileName.
      using (ZipOutputStream zipOutputStream = new ZipOutputStream(File.Create(outPutFileName)))
      {
        // Level 9 is the highest compression level, trading speed for size.
        zipOutputStream.SetLevel(9);
        byte[] buffer = new byte[4096];

        foreach (string file in sourceFiles)
        {
          // Null or empty names are skipped rather than failing the archive.
          if (file == null || file.Length == 0) { continue; }
          // Only the file name is stored, so folder structure is lost and equal names from
          // different folders become entries with the same name.
          ZipEntry entry = new ZipEntry(Path.GetFileName(file));
          entry.DateTime = DateTime.Now;
          zipOutputStream.PutNextEntry(entry);

          using (FileStream fileStream = File.OpenRead(file))
          {
            int sourceBytes;
            do
            {
              // The final pass reads zero bytes and writes nothing, which ends the loop.
              sourceBytes = fileStream.Read(buffer, 0, buffer.Length);
              zipOutputStream.Write(buffer, 0, sourceBytes);
            }
            while (sourceBytes > 0);
          }
        }
        zipOutputStream.Finish();
        zipOutputStream.Close();
      }

      // Always returns true; any I/O error is thrown to the caller rather than reported as false.
      return true;
    }

    /// <summary>
    /// Method UnZip zip files
    /// </summary> 
    /// <param name="zipFileName">string thar contained zip file name</param>
    /// <param name="outPutDir">Destination directory to unzip </param>
    public static bool UnZipFile(string zipFileName, string outPutDir)
    {
      // A missing archive returns false without throwing.
      if (!File.Exists(zipFileName)) { return false; }
      try
      {
        // The trailing separator stops a sibling folder such as "out2" from matching the prefix
        // "out".
        string basePath = Path.GetFullPath(outPutDir + "\\");
        using (ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead(zipFileName)))
        {
          ZipEntry entry;
          while ((entry = zipInputStream.GetNextEntry()) != null)
          {
            Console.WriteLine(entry.Name);

            // Entries that would end up outside the destination directory are skipped.
            string targetPath = Path.GetFullPath(outPutDir + "\\" + entry.Name);
            if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
              continue;
            }

            // An entry named "a/b.txt" creates folder "a" under outPutDir before the file is
            // written.
            string directoryName = Path.GetDirectoryName(entry.Name);
            string fileName = Path.GetFileName(entry.Name);

            // Create the directory.
            if (directoryName.Length > 0)
            {
              Directory.CreateDirectory(outPutDir + "\\" + directoryName);
            }

            // Unzip file in buffered chunks. This is just as fast as unpacking
            // to a buffer the full size of the file, but does not waste memory.
            // The "using" will close the stream even if an exception occurs.
            if (fileName != String.Empty)
            {
              // Existing files with the same name are overwritten.
              using (FileStream streamWriter = File.Create(outPutDir + "\\" + entry.Name))
              {
                byte[] data = new byte[2048];
                while (true)
                {
                  int size = zipInputStream.Read(data, 0, data.Length);
                  if (size <= 0)
                  {
                    break;
                  }
                  streamWriter.Write(data, 0, size);
                }
              }
            }
          }
        }
        return true;
      }
      catch (Exception)
      {
        // Any failure returns false, and files already extracted stay on disk.
        return false;
      }
    }
  }
}
