/*
 * Exercises the Logger and CodeTimer helpers. One test starts PerfTest for a frame, then polls in
 * real time, for up to 30 seconds, until 503 log rows arrive from its Start and its worker thread.
 * The other checks that CodeTimer names match whole.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xunit;

public class HelperTests : GameTest
{
    // Job 29: PerfTest writes both helpers from its Start and from a worker thread at once.
    [Fact]
    public void PerfTestTimesAndLogsFromTwoThreads()
    {
        Logger.Clear();
        CodeTimer.Clear();
        Make<PerfTest>();
        Step();
        var wait = Stopwatch.StartNew();
        while (Logger.GetLogCount() < 503 && wait.ElapsedMilliseconds < 30000) Thread.Sleep(20);
        float total = CodeTimer.GetElapsedTime("Thread Total");

        Assert.Equal(503, Logger.GetLogCount());
        string[][] rows = Logger.GetLog().Take(503).ToArray();
        Assert.All(rows, row => Assert.StartsWith("[", row[0]));
        Assert.Equal(500, rows.Count(row => row[1] == "Stuff inside loop"));
        Assert.Contains(rows, row => row[1] == "After start call");
        Assert.InRange(total, 2500f, 30000f);
        // A whole number shows the elapsed time is kept in whole units.
        Assert.Equal((float)System.Math.Floor(total), total);
        Assert.InRange(CodeTimer.GetElapsedTime(null), 0f, total);
    }

    [Fact]
    public void CodeTimerMatchesNamesExactly()
    {
        CodeTimer.Clear();
        CodeTimer.Start("Nested Timer2");
        CodeTimer.Start();
        Thread.Sleep(5);
        CodeTimer.Stop("Nested Timer2");

        // "Nested" is only a prefix of "Nested Timer2", so the lookup gives -1.
        Assert.Equal(-1f, CodeTimer.GetElapsedTime("Nested"));
        // Start with no name registers "Timer", listed after the named timer.
        Assert.Equal(new[] { "Nested Timer2", "Timer" }, CodeTimer.GetNames().Take(2));
    }
}
