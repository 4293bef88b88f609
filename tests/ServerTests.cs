/*
 * Runs the built server under mono and reaches it over IPC remoting, checking that it serves until
 * Enter while a second instance fails, that its log ends as expected, and that a disabled log
 * writes nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using Nemesis;
using NemesisCore;
using Xunit;

public class ServerTests
{
    private static string folder = AppDomain.CurrentDomain.BaseDirectory;
    private static string log = Path.Combine(folder, "ActivityLog.txt");

    private static Process Start()
    {
        // Redirecting stdin and stdout lets the test read the ready line and later send Enter.
        ProcessStartInfo start = new ProcessStartInfo("mono", "Security.exe") { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        return Process.Start(start);
    }

    [Fact]
    public void ServesRemoteCallersUntilEnter()
    {
        // Removes the log from earlier runs so the checks below see only this run's lines.
        File.Delete(log);
        Process server = Start();
        // Reading this first output line waits until the server is ready before connecting.
        Assert.Contains("running", server.StandardOutput.ReadLine());

        ChannelServices.RegisterChannel(new IpcClientChannel(), false);
        object proxy = Activator.GetObject(typeof(RP1210MockServer), "ipc://RP1210IpcChannel/RP1210MockServer");
        Assert.Equal("Nemesis.RP1210MockServer", proxy.ToString());

        Process second = Start();
        // The second instance should exit non-zero within a minute, and the first must still
        // answer afterwards.
        Assert.True(second.WaitForExit(60000));
        Assert.NotEqual(0, second.ExitCode);
        Assert.Equal("Nemesis.RP1210MockServer", proxy.ToString());

        server.StandardInput.WriteLine();
        Assert.True(server.WaitForExit(60000));
        Assert.Equal(0, server.ExitCode);
        // Once the server exits its channel is gone, so a call through the proxy must throw.
        Assert.Throws<RemotingException>(() => proxy.ToString());

        string[] lines = File.ReadAllLines(log);
        Assert.Contains(lines, line => line.EndsWith("Mock Server started"));
        Assert.EndsWith("Stop Activity Logging", lines[lines.Length - 1]);
    }

    [Fact]
    public void LogsNothingWhileOff()
    {
        File.Delete(log);
        // Enabling then disabling shows the flag is reset, not sticky.
        ActivityLog.EnableActivityLog(true);
        ActivityLog.EnableActivityLog(false);
        ActivityLog.UpdateLog("***", "Not logged");
        Assert.False(File.Exists(log));
    }
}
