using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Obravo.Vfp.Logging;

namespace Obravo.Vfp.Utilities;

public static class GlobalExceptionHandler
{
    /// <summary>
    /// This is a static constructor for the GlobalExceptionHandler class, in C#. Its purpose is to attach event handlers for handling unhandled exceptions and unobserved task exceptions in DOT NET.
    /// FoxPro doesn't support throwing exceptions, so it doesn't matter what we do here, since FoxPro by default won't crash like DotNet does.
    /// </summary>
    static GlobalExceptionHandler()
    {
        // Runs once, on type initialization. UnhandledException only reports the error, and the
        // process still ends after the handlers return.
        AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
    }

    private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        var exception = (Exception)e.ExceptionObject;
        LogException(exception);
    }

    private static void OnUnobservedTaskException(object? sender, UnobservedTaskExceptionEventArgs e)
    {
        LogException(e.Exception);
        // Logged first, then marked observed, so the runtime does not escalate it when the task is
        // finalized.
        e.SetObserved();
    }

    private static void LogException(Exception exception)
    {
        LoggingHelper.Error(exception, "[GlobalExceptionHandler]");
    }
}
