/*
 * Runs against process-wide state. Environment setup with argument 0 must fail with the unlock
 * message, and an exception from a task nobody observes must still be written to the log once that
 * task is collected. A culture set by code must be the one read back.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using NLog.Layouts;
using Obravo.Vfp.Utilities;
using Xunit;

namespace Security.Tests.Utilities;

[Collection("Global state")]
public class ConfigurarEntornTests
{
    [Fact]
    public void VfpDotNetSetup_RefusesTheLicence_AndUnobservedTaskExceptionsAreLogged()
    {
        var ex = Assert.Throws<Exception>(() => ConfigurarEntorn.VfpDotNetSetup(0));
        Assert.Equal("The Chilkat library cannot be unlocked.", ex.Message);

        var marker = "unobserved " + Guid.NewGuid();
        LeaveFaultedTask(marker);
        // Unobserved task exceptions surface only when the faulted task is finalized, so the loop
        // forces collections up to ten times until the marker shows up in a log file.
        for (int i = 0; i < 10 && !Logged(marker); i++)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        Assert.True(Logged(marker));
    }

    [Fact]
    public void SetCulture_IsWhatGetCultureGives()
    {
        var before = ConfigurarEntorn.GetCulture();
        try
        {
            ConfigurarEntorn.SetCulture("es");
            Assert.Equal("es-ES", ConfigurarEntorn.GetCulture().Name);
        }
        finally
        {
            ConfigurarEntorn.SetCulture(before.Name);
        }
    }

    /// <summary>
    /// NoInlining keeps the task local to this frame, so nothing in the caller still references it
    /// when the collector runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void LeaveFaultedTask(string message)
    {
        var task = Task.Run(() => throw new InvalidOperationException(message));
        while (!task.IsCompleted) Thread.Sleep(10);
    }

    private static bool Logged(string text)
    {
        LogManager.Flush();
        var folder = ((SimpleLayout)LogManager.Configuration.Variables["logFolder"]).Text;
        return Directory.GetFiles(folder, "*.log").Any(file =>
        {
            using var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete));
            return reader.ReadToEnd().Contains(text);
        });
    }
}
