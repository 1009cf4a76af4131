using System;
using System.Diagnostics;
using System.IO;

namespace UT2004MapsGenerator.Tests
{
    /// <summary>
    /// Starts the built program as a user does, in a working directory, and returns what it printed.
    /// The build copies the program, its templates and its .ini files beside the tests.
    /// </summary>
    static class ProgramRunner
    {
        public static string RunIn(string workingDirectory, params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet");
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "UT2004MapsGenerator.dll"));
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            start.WorkingDirectory = workingDirectory;
            start.RedirectStandardOutput = true;
            start.UseShellExecute = false;

            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public static string Run(params string[] args)
        {
            return RunIn(AppContext.BaseDirectory, args);
        }

        public static string NewTempDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ut2004maps-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
