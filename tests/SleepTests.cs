/*
 * Runs the built sleep program under Mono from the test output folder and checks that it exits
 * with 0. It also checks that standard error reports the power-state call with its exact
 * arguments.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class SleepTests
{
    [Fact]
    public void SleepAsksTheDeviceToSuspendAndEnds()
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", "sleep.exe");
        start.WorkingDirectory = Path.GetDirectoryName(typeof(SleepTests).Assembly.Location);
        start.UseShellExecute = false;
        start.RedirectStandardError = true;
        using (Process sleep = Process.Start(start))
        {
            // Standard error is read to the end before WaitForExit, so a full pipe cannot block
            // both the child and the wait.
            string reported = sleep.StandardError.ReadToEnd();
            sleep.WaitForExit();

            Assert.Equal(0, sleep.ExitCode);
            Assert.Contains("SetSystemPowerState(NULL, 0x00200000, 0x00001000)", reported);
        }
    }
}
