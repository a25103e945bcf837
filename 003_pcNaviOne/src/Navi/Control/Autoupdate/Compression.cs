/*
 * Unpacks a zip into a folder with FastZip, and a null filter extracts every entry.
 */
using ICSharpCode.SharpZipLib.Zip;

namespace Navi.Control.Autoupdate
{
    public class Compression
    {
        /// <summary>
        /// 把 zip 压缩包解压到目标目录 (覆盖同名文件)
        /// </summary>
        public static void unZipDirectory(string zipFile, string targetDir)
        {
            new FastZip().ExtractZip(zipFile, targetDir, null);
        }
    }
}
