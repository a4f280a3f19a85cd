/*
 * Runs the built loader as a separate process under mono. It checks that the loader keeps running
 * until it receives SIGINT, the signal Ctrl+C sends, and then exits with code 0. The executable is
 * located from this test assembly's output folder by reusing its configuration and framework
 * folder names.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The installer tests change the current directory and the registry: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class LoaderTests
    {
        [Fact]
        public void LoaderRunsUntilCtrlCThenExitsWithZero()
        {
            // The loader's output folder matches this one: tests/bin/<configuration>/net48.
            var testsOutput = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            // From tests/bin/Debug/net48 this takes Debug/net48, the last two folder names, and
            // climbs four levels to the folder that holds tests.
            var configuration = Path.Combine(Path.GetFileName(Path.GetDirectoryName(testsOutput)), Path.GetFileName(testsOutput));
            var root = Path.GetFullPath(Path.Combine(testsOutput, "..", "..", "..", ".."));
            var loader = Path.Combine(root, "001_Loader4", "bin", configuration, "Loader4.exe");
            // The working directory is the loader's own folder, so its relative paths resolve
            // there.
            var start = new ProcessStartInfo("mono", "\"" + loader + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(loader)
            };

            using (var process = Process.Start(start))
            {
                Assert.StartsWith("Start the Loader : ", process.StandardOutput.ReadLine());
                // After its first output line, the loader must still be running half a second
                // later.
                Assert.False(process.WaitForExit(500), "the loader stopped before Ctrl+C");

                // kill -INT sends SIGINT to the loader's process id, as Ctrl+C in a terminal
                // would.
                Process.Start("kill", "-INT " + process.Id).WaitForExit();

                Assert.True(process.WaitForExit(5000), "the loader did not stop on Ctrl+C");
                Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
