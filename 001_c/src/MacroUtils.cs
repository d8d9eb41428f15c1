/*
 * Deletes a directory tree or a single file, retrying up to repeatTimes times with a 300 ms pause
 * after each failure. Every exception is swallowed, so a caller cannot tell whether deletion
 * succeeded, and a count of zero or less tries nothing.
 */
using System;
using System.IO;
using System.Threading;

#nullable disable

public class MacroUtils
{
    public static void DeleteDirectory(string dir, int repeatTimes)
    {
        if (!Directory.Exists(dir))
            return;
        for (int index = 0; index < repeatTimes; ++index)
        {
            try
            {
                // Runs before every attempt, so each retry prepares the directory again.
                NativeMethods.PrepareDirectoryForDelete(dir);
                Directory.Delete(dir, true);
                break;
            }
            catch (Exception)
            {
                Thread.Sleep(300);
            }
        }
    }

    public static void DeleteFile(string file, int repeatTimes)
    {
        if (!File.Exists(file))
            return;
        for (int index = 0; index < repeatTimes; ++index)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(file);
                // File.Delete refuses read-only files, so the attribute is cleared first.
                if (fileInfo.IsReadOnly)
                    fileInfo.IsReadOnly = false;
                File.Delete(file);
                break;
            }
            catch (Exception)
            {
                Thread.Sleep(300);
            }
        }
    }
}
