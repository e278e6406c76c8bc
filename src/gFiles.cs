using System;
using System.Diagnostics;
using System.IO;

namespace BaseCode6
{
    internal static class gFiles
    {
        private static readonly string[] IMAGE_EXTENSIONS = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };

        /// <summary>
        /// Opens the file or folder with the program the system has for it; openOption 1 prints it.
        /// With bWaitForExit the call returns when that program ends. A failure is logged.
        /// </summary>
        internal static void LaunchFile(string filePath, int openOption = 0, bool bWaitForExit = false)
        {
            try
            {
                var info = new ProcessStartInfo(filePath) { UseShellExecute = true };
                if (openOption == 1)
                    info.Verb = "print";
                Process p = Process.Start(info);
                if (bWaitForExit && p != null)
                    p.WaitForExit();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "Unable to open " + filePath);
            }
        }

        /// <summary>The user's desktop folder, ending with a separator (created when missing).</summary>
        internal static string DesktopFolderPath()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Desktop");
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            return WithSeparator(folder);
        }

        /// <summary>The system's temp folder, ending with a separator.</summary>
        internal static string GetTempDirectory()
        {
            return WithSeparator(Path.GetTempPath());
        }

        /// <summary>Name of the program's working subfolder in the temp folder.</summary>
        internal static string TempFolderName()
        {
            return "BaseCode6Files";
        }

        /// <summary>Deletes every file and subfolder inside the folder, keeping the folder.</summary>
        internal static void DeleteDirectoryContents(string folderPath)
        {
            var dir = new DirectoryInfo(folderPath);
            if (!dir.Exists)
                return;
            foreach (FileInfo f in dir.GetFiles())
            {
                f.Attributes = FileAttributes.Normal;
                f.Delete();
            }
            foreach (DirectoryInfo d in dir.GetDirectories())
                d.Delete(true);
        }

        /// <summary>"Yes" when the file's extension is that of an image file, else "No".</summary>
        internal static string FileIsImageFile(string filePath)
        {
            string ext = Path.GetExtension(filePath ?? "").ToLowerInvariant();
            return Array.IndexOf(IMAGE_EXTENSIONS, ext) >= 0 ? "Yes" : "No";
        }

        internal static byte[] ReadBinaryFile(string filePath)
        {
            return File.ReadAllBytes(filePath);
        }

        private static string WithSeparator(string folder)
        {
            char sep = Path.DirectorySeparatorChar;
            return folder.EndsWith(sep.ToString()) ? folder : folder + sep;
        }
    }
}
