using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Fenrizo.Navione.NaviFile;

namespace NaviFileExample
{
    /// <summary>
    /// NaviFileExample [archive]: makes a folder tree, packs it into a .zip, deletes the tree with FileDelete,
    /// then unpacks the archive given (.zip, .7z, .rar) or else that .zip with compress, printing every event.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string work = Path.Combine(Path.GetTempPath(), "NaviFileExample-" + Guid.NewGuid().ToString("N"));
            string tree = Path.Combine(work, "tree");
            Directory.CreateDirectory(Path.Combine(tree, "maps", "city"));
            File.WriteAllText(Path.Combine(tree, "readme.txt"), "navigation card");
            File.WriteAllText(Path.Combine(tree, "maps", "index.dat"), "index");
            File.WriteAllText(Path.Combine(tree, "maps", "city", "roads.dat"), "roads");
            File.SetAttributes(Path.Combine(tree, "readme.txt"), FileAttributes.ReadOnly);
            string zip = Path.Combine(work, "tree.zip");
            ZipFile.CreateFromDirectory(tree, zip);
            try
            {
                bool deleted = DeleteTree(tree);
                bool extracted = ExtractArchive(args.Length > 0 ? Path.GetFullPath(args[0]) : zip, Path.Combine(work, "out"));
                return deleted && extracted ? 0 : 1;
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }

        private static bool DeleteTree(string tree)
        {
            Console.WriteLine("== FileDelete.Delete " + tree);
            ManualResetEvent done = new ManualResetEvent(false);
            FileDelete fd = new FileDelete();
            fd.ItemIndexed += (s, e) => Console.WriteLine("ItemIndexed     {0} folder={1} size={2}", e.Source, e.IsFolder, e.Size);
            fd.IndexComplete += (s, e) => Console.WriteLine("IndexComplete   folders={0} files={1}", e.FolderCount, e.FileCount);
            fd.ItemDeled += (s, e) => Console.WriteLine("ItemDeled       {0} ({1}/{2}) folder={3}", e.Source, e.Index + 1, e.TotalCount, e.IsFolder);
            fd.DeleteError += (s, e) => Console.WriteLine("DeleteError     {0}: {1} {2}", e.Source, e.Message, e.Exception.Message);
            fd.DeleteComplete += (s, e) => { Console.WriteLine("DeleteComplete  cancelled={0}", e.Cancelled); done.Set(); };
            Console.WriteLine("Delete returned " + fd.Delete(tree));
            done.WaitOne(60000);
            Console.WriteLine("tree left: " + Directory.Exists(tree));
            return !Directory.Exists(tree);
        }

        private static bool ExtractArchive(string archive, string target)
        {
            Console.WriteLine("== compress.Extract " + archive + " -> " + target);
            Directory.CreateDirectory(target);
            ManualResetEvent done = new ManualResetEvent(false);
            bool ok = false;
            compress cp = new compress();
            cp.FileExtractionStarted += (s, e) => Console.WriteLine("FileExtractionStarted");
            cp.FileExists += (s, e) => Console.WriteLine("FileExists");
            cp.Extracting += (s, e) => Console.WriteLine("Extracting");
            cp.FileExtractionFinished += (s, e) => Console.WriteLine("FileExtractionFinished");
            cp.ExtractionFinished += (s, e) => { Console.WriteLine("ExtractionFinished"); ok = true; done.Set(); };
            cp.ExtractError += (s, e) => { Console.WriteLine("ExtractError    " + e.errMsg); done.Set(); };
            // compress raises its events on its worker thread (no form here to marshal to).
            cp.Extract(archive, target);
            if (!done.WaitOne(60000))
                Console.WriteLine("no answer from compress (is 7z.dll beside the exe?)");
            foreach (string f in Directory.GetFiles(target, "*", SearchOption.AllDirectories))
                Console.WriteLine("unpacked        " + f.Substring(target.Length + 1) + " (" + new FileInfo(f).Length + " bytes)");
            return ok;
        }
    }
}
