// Stand-in for the maker's logging framework PRIRONOR.Framework.LogManager, which can't be had:
// it keeps only the members the library calls and writes each entry as one line to standard output.
using System;

namespace PRIRONOR.Framework.LogManager
{
    public enum LogLevel
    {
        Debug,
        Info,
        Error
    }

    public static class MTLogger
    {
        public static void WriteLog(string message, LogLevel level)
        {
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, message);
        }

        public static void WriteLog(string message, Exception ex, LogLevel level)
        {
            WriteLog(message + " " + ex.Message, level);
        }

        public static void WriteLog(string message, string detail, LogLevel level)
        {
            WriteLog(message + " " + detail, level);
        }
    }
}
