// Stand-in for the SevenZipSharp fork and its native 7z.dll (shared/DESIGN.md "7-Zip"): only the members
// 002 compress.cs calls. It unpacks .zip, .7z and .rar archives with SharpCompress and raises the extractor's
// events for real; errors (an archive it cannot read) arrive through ExtractionError. compress.dowork checks
// that the archive and the target folder exist before it extracts.
using System;
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;

namespace SevenZip
{
    public abstract class SevenZipBase
    {
        /// <summary>
        /// Does nothing: the stand-in needs no native library.
        /// </summary>
        public static void SetLibraryPath(string libraryPath)
        {
        }
    }

    public sealed class ExtractErrorEventArgs : EventArgs
    {
        public readonly string errMsg;

        public ExtractErrorEventArgs(string message)
        {
            errMsg = message;
        }
    }

    public sealed class ProgressEventArgs : EventArgs
    {
        internal ProgressEventArgs() { }

        public bool Cancel { get; set; }
    }

    public sealed class FileInfoEventArgs : EventArgs
    {
        internal FileInfoEventArgs() { }

        public bool Cancel { get; set; }
    }

    public sealed class FileOverwriteEventArgs : EventArgs
    {
        internal FileOverwriteEventArgs() { }

        public bool Cancel { get; set; }
    }

    public sealed class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly string _archiveFullName;

        public event EventHandler<ProgressEventArgs> Extracting;
        public event EventHandler<EventArgs> ExtractionFinished;
        public event EventHandler<FileOverwriteEventArgs> FileExists;
        public event EventHandler<FileInfoEventArgs> FileExtractionStarted;
        public event EventHandler<FileInfoEventArgs> FileExtractionFinished;
        public event EventHandler<ExtractErrorEventArgs> ExtractionError;

        public SevenZipExtractor(string archiveFullName)
        {
            _archiveFullName = archiveFullName;
        }

        /// <summary>
        /// Unpacks every entry with its path below directory, overwriting existing files. Per file:
        /// FileExtractionStarted, FileExists (target already there), Extracting (progress), FileExtractionFinished;
        /// a Cancel set by a handler ends the run. ExtractionFinished closes a run that had no error.
        /// </summary>
        public void ExtractArchive(string directory)
        {
            try
            {
                using (IArchive archive = ArchiveFactory.Open(_archiveFullName))
                using (IReader reader = archive.ExtractAllEntries())
                {
                    ExtractionOptions options = new ExtractionOptions { ExtractFullPath = true, Overwrite = true };
                    while (reader.MoveToNextEntry())
                    {
                        if (reader.Entry.IsDirectory)
                        {
                            reader.WriteEntryToDirectory(directory, options);
                            continue;
                        }
                        if (Raise(FileExtractionStarted, new FileInfoEventArgs()).Cancel)
                            break;
                        if (File.Exists(Path.Combine(directory, reader.Entry.Key)) && Raise(FileExists, new FileOverwriteEventArgs()).Cancel)
                            break;
                        reader.WriteEntryToDirectory(directory, options);
                        if (Raise(Extracting, new ProgressEventArgs()).Cancel || Raise(FileExtractionFinished, new FileInfoEventArgs()).Cancel)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Raise(ExtractionError, new ExtractErrorEventArgs(ex.Message));
                return;
            }
            Raise(ExtractionFinished, EventArgs.Empty);
        }

        /// <summary>
        /// Does nothing: the real extractor closes the archive here, the stand-in's ExtractArchive closes it itself.
        /// </summary>
        public void Dispose()
        {
        }

        private T Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
                handler(this, e);
            return e;
        }
    }
}
