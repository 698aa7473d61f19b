/*
 * Named loggers. Each error line carries the logger name and goes to standard error and to
 * LogManager.LogFile beside the program.
 */
using System;
using System.IO;

namespace CMT.Utility
{
    public static class LogManager
    {
        public static string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cps.log");

        public static Logger GetLogger(string name)
        {
            return new Logger(name);
        }
    }

    public class Logger
    {
        private readonly string name;

        internal Logger(string name)
        {
            this.name = name;
        }

        public void Error(string format, params object[] args)
        {
            string line = string.Format("{0:s} [{1}] ERROR {2}", DateTime.Now, name, string.Format(format, args));
            Console.Error.WriteLine(line);
            lock (typeof(LogManager))
            {
                File.AppendAllText(LogManager.LogFile, line + Environment.NewLine);
            }
        }
    }
}
