using System;
using System.IO;

namespace Fenrizo.Navione.NaviFile
{
    /// <summary>
    /// Single-file helpers.
    /// </summary>
    public static class fileWindow
    {
        /// <summary>
        /// 删除文件: clears the attributes so read-only files go too; false when the file could not be
        /// deleted, never throws.
        /// </summary>
        public static bool DeleteFile(string file)
        {
            try
            {
                System.IO.File.SetAttributes(file, FileAttributes.Normal);
                System.IO.File.Delete(file);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
