using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using torlara.libAudit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torlara.tests
{
    class RecordingListener : AuditRunner.Listener
    {
        public readonly List<string> events = new List<string>();
        public AuditRunner cancelOnFirstTask;

        public void fireStart(int taskCount) { this.events.Add("start " + taskCount); }
        public void fireCompleted(AuditRunner theRunner) { this.events.Add("completed"); }
        public void fireException(Exception e) { this.events.Add("exception " + e.Message); }
        public void fireTaskCompleted() { this.events.Add("taskCompleted"); }

        public void fireTaskStarted(string s)
        {
            this.events.Add("taskStarted " + s);
            if (this.cancelOnFirstTask != null)
            {
                this.cancelOnFirstTask.requestCancel();
            }
        }
    }

    static class Helpers
    {
        public static readonly string binDir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string sampleData = Path.Combine(binDir, "wmi-sample.xml");

        public static string newTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "wba-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// starts TorlaraStandalone.exe under mono with the sample WMI data; returns the process, started
        /// </summary>
        public static Process startProgram(string workingDir, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(binDir, "TorlaraStandalone.exe") + "\" " + string.Join(" ", args));
            info.WorkingDirectory = workingDir;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["WBA_WMI_DATA"] = sampleData;
            return Process.Start(info);
        }

        public static string runProgram(string workingDir, params string[] args)
        {
            using (Process p = startProgram(workingDir, args))
            {
                var output = p.StandardOutput.ReadToEndAsync();
                if (!p.WaitForExit(60000))
                {
                    p.Kill();
                    Assert.True(false, "the program did not end");
                }
                return output.Result;
            }
        }
    }
}
