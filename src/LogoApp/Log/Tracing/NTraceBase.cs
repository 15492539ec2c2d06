/*
 * Formats trace messages and appends them to one log file. The static RootPath and TraceSettings
 * must be set before Configure(true). That call closes any open writer, moves an oversized file
 * aside under a timestamped name, trims old rolled files and opens the file for appending, after
 * which Write adds one line per message. Both methods share one lock, so a Write never meets a
 * half-reopened writer. Writes made before Configure(true) or after Configure(false) are dropped.
 */
using LogoPayrollApp.LogoApp.Enums;
using System;
using System.IO;
using System.Linq;

namespace LogoPayrollApp.LogoApp.Log.Tracing
{
    public class NTraceSettings
    {
        public bool AutoFlush { get; set; }
        public bool EnableFileLog { get; set; }
        // Relative to NTraceBase.RootPath.
        public string FileLogPath { get; set; }
        // How many rolled-over files are kept.
        public int FileMaxCount { get; set; }
        // In MB.
        public int FileMaxSize { get; set; }
        public LogLevel TraceLevel { get; set; }
    }

    /// <summary>
    /// One trace message.
    /// </summary>
    public class NTraceMsgPack
    {
        public DateTime Time { get; set; }
        public LogLevel Level { get; set; }
        public string Text { get; set; }

        public override string ToString()
        {
            return $"{Time:yyyy-MM-dd HH:mm:ss.fff} [{Level}] {Text}";
        }
    }

    /// <summary>
    /// A trace that writes messages at or above TraceSettings.TraceLevel to a file under RootPath.
    /// </summary>
    public class NTraceBase<TMsg, TTrace> where TMsg : NTraceMsgPack, new()
    {
        /// <summary>
        /// Static fields of a generic class exist once per constructed type, so each TMsg and
        /// TTrace pair has its own RootPath and TraceSettings.
        /// </summary>
        public static string RootPath;
        public static NTraceSettings TraceSettings;

        private readonly object _Lock = new object();
        private StreamWriter _Writer;

        /// <summary>
        /// Closes the open file; with open and EnableFileLog, rolls an oversized file aside and opens the file again.
        /// </summary>
        public void Configure(bool open)
        {
            lock (_Lock)
            {
                _Writer?.Dispose();
                _Writer = null;
                if (!open || !TraceSettings.EnableFileLog)
                    return;

                var _Path = Path.Combine(RootPath, TraceSettings.FileLogPath);
                var _Folder = Path.GetDirectoryName(_Path);
                var _Name = Path.GetFileNameWithoutExtension(_Path);
                var _Extension = Path.GetExtension(_Path);
                Directory.CreateDirectory(_Folder);
                // The long factor keeps the product from overflowing int; FileMaxSize 5 gives a
                // limit of 5,242,880 bytes.
                if (File.Exists(_Path) && new FileInfo(_Path).Length > TraceSettings.FileMaxSize * 1024L * 1024L)
                {
                    File.Move(_Path, Path.Combine(_Folder, $"{_Name}.{DateTime.Now:yyyyMMddHHmmssfff}{_Extension}"));
                    // The timestamp sorts in time order, so descending names put the newest rolled
                    // files first; with FileMaxCount 3, the fourth and older files are deleted.
                    foreach (var _Old in Directory.GetFiles(_Folder, $"{_Name}.*{_Extension}").OrderByDescending(x => x).Skip(TraceSettings.FileMaxCount))
                    {
                        File.Delete(_Old);
                    }
                }
                // Append creates a missing file, and ReadWrite sharing lets other processes read
                // the log while it is open.
                _Writer = new StreamWriter(new FileStream(_Path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = TraceSettings.AutoFlush };
            }
        }

        public void Write(LogLevel level, string text)
        {
            lock (_Lock)
            {
                // Levels follow the enum's order, so with TraceLevel Info the Trace and Debug
                // messages are dropped.
                if (_Writer == null || level < TraceSettings.TraceLevel)
                    return;
                _Writer.WriteLine(new TMsg { Time = DateTime.Now, Level = level, Text = text });
            }
        }
    }
}
