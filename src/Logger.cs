/*
 * Appends timestamped lines, tagged with the thread ID and level name, to a log file named for the
 * current day. A static trace level, 1 until setTraceLevel is called, filters every line. Every
 * public call goes through write, which appends under a lock. On a failed write it shows one
 * warning box for the process's whole life. The method start and end entries also record which
 * method called them, read from the stack.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel
{
    /// <summary>
    /// The add-in's log, one file a day in LogFolderName. The trace level follows TraceLevel_NONE..VERBOSE:
    /// 0 nothing, 1 errors, 2 warnings, 3 information, 4 everything (Trace and the method start/end lines).
    /// </summary>
    public static class Logger
    {
        private const int ERROR = 1;
        private const int WARNING = 2;
        private const int INFO = 3;
        private const int VERBOSE = 4;

        /// <summary>
        /// Errors are logged from startup, before the Preferences dialog applies the stored level.
        /// </summary>
        private static int traceLevel = ERROR;
        private static readonly object fileLock = new object();
        /// <summary>
        /// Set on the first failed write and never cleared, so only one warning box is ever shown.
        /// </summary>
        private static bool problemShown = false;

        public static string LogFolderName = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MonitorExcelAddin");

        /// <summary>
        /// The file written today; the Debug form shows it.
        /// </summary>
        public static string LogFileName
        {
            // The date is read on each call, so lines written after midnight go to the next day's
            // file, for example _20240102.log after _20240101.log.
            get { return Path.Combine(LogFolderName, "MonitorExcelAddin_" + DateTime.Now.ToString("yyyyMMdd") + ".log"); }
        }

        public static void setTraceLevel(int level)
        {
            traceLevel = level;
        }

        public static bool isTrace()
        {
            return traceLevel >= VERBOSE;
        }

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so caller() finds the right method
        /// at depth 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodStart()
        {
            if (isTrace()) write(VERBOSE, caller() + " " + Resources.Logger_strt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodEnd()
        {
            if (isTrace()) write(VERBOSE, caller() + " " + Resources.Logger_End);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodEndAbort()
        {
            if (isTrace()) write(VERBOSE, caller() + " " + Resources.Logger_Abort);
        }

        public static void Trace(string message)
        {
            write(VERBOSE, message);
        }

        public static void Info(string message)
        {
            write(INFO, message);
        }

        public static void Warning(string message)
        {
            write(WARNING, message);
        }

        public static void Error(string message)
        {
            write(ERROR, message);
        }

        /// <summary>
        /// The method that called MethodStart, MethodEnd or MethodEndAbort.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string caller()
        {
            // Frame 0 is caller(), frame 1 is MethodStart, MethodEnd or MethodEndAbort, and frame
            // 2 is the method that called it.
            MethodBase method = new StackFrame(2).GetMethod();
            return method == null ? "" : method.DeclaringType.Name + "." + method.Name;
        }

        private static void write(int level, string message)
        {
            // With level 1, an Info line (3) is dropped, while an Error (1) is written; at level 0
            // nothing is written, since every call uses level 1 or higher.
            if (level > traceLevel) return;
            // Indexed by level, so names[level] is the level's localized name; index 0 is never
            // used.
            string[] names = { Resources.TraceLevel_NONE, Resources.TraceLevel_ERROR, Resources.TraceLevel_WARNING,
                                 Resources.TraceLevel_INFO, Resources.TraceLevel_VERBOSE };
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + Thread.CurrentThread.ManagedThreadId
                + "] " + names[level] + " " + message + Environment.NewLine;
            bool showProblem = false;
            // The lock keeps lines from different threads from being appended at the same time.
            lock (fileLock)
            {
                try
                {
                    Directory.CreateDirectory(LogFolderName);
                    File.AppendAllText(LogFileName, line);
                }
                catch (Exception)
                {
                    // Only the first failure asks for the box; later failures are dropped without
                    // a message.
                    showProblem = !problemShown;
                    problemShown = true;
                }
            }
            // Shown outside the lock, so other threads keep logging while the box is open.
            if (showProblem)
            {
                Forms.Util.messageShow(Resources.Logger_TraceFileProblem, Resources.MessageBox_WARNING,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
