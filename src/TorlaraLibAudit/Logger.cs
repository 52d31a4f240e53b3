using System;
using System.Collections.Generic;
using System.IO;

namespace torlara.libAudit
{
    public abstract class Logger
    {
        public interface Listener
        {
            void onLoggerMessage(string m);
        }

        public static bool exceptionsHaveOcoured = false;

        public static string fileLog;

        private static readonly List<Listener> listeners = new List<Listener>();

        public static void addListener(Listener l)
        {
            lock (listeners)
            {
                listeners.Add(l);
            }
        }

        public static void removeListener(Listener l)
        {
            lock (listeners)
            {
                listeners.Remove(l);
            }
        }

        public static void normal(string m)
        {
            log("NORMAL", m);
        }

        public static void debug(string m)
        {
            log("DEBUG", m);
        }

        public static void warn(string m)
        {
            log("WARN", m);
        }

        public static void exception(Exception e)
        {
            exception(e, "Exception.");
        }

        public static void exception(Exception e, string m)
        {
            log("EXCEPTION", m + " " + e);
        }

        private static void log(string level, string m)
        {
            string line = DateTime.Now.ToString("HH:mm:ss") + " [" + level + "] " + m;
            Console.WriteLine(line);

            if (!string.IsNullOrEmpty(fileLog))
            {
                File.AppendAllText(fileLog, line + Environment.NewLine);
            }

            Listener[] copy;
            lock (listeners)
            {
                copy = listeners.ToArray();
            }
            foreach (Listener l in copy)
            {
                l.onLoggerMessage(line);
            }
        }
    }
}
