using System.IO;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files
{
    /// <summary>
    /// Checks on file paths.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Tells whether a path names a file in an existing folder with no invalid character.
        /// </summary>
        public static bool IsValidFilePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.Any(c => Path.GetInvalidPathChars().Contains(c)))
            {
                return false;
            }
            var fileName = Path.GetFileName(path);
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            return !string.IsNullOrEmpty(fileName) && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && Directory.Exists(folder);
        }

        /// <summary>
        /// Tells whether an existing file can be written: neither read-only nor open in another program.
        /// </summary>
        public static bool IsWritable(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.None))
                {
                    return true;
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
