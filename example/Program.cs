using System;
using System.Windows.Forms;
using Obravo.Vfp.Dashboards;
using Obravo.Vfp.Utilities;
using Obravo.Vfp.Utilities.Certificates;

namespace Example;

/// <summary>
/// Does what the FoxPro host does: it owns a main window, hands its handle to the setup and runs one
/// job named on the command line.
/// </summary>
public static class Program
{
    [STAThread]
    public static int Main(string[] args)
    {
        if (args.Length == 0 || (args[0] == "dashboard" && args.Length != 5) || (args[0] != "dashboard" && args[0] != "certificate"))
        {
            Console.WriteLine("usage: Example certificate | Example dashboard <databasesFolder> <companyId> <fiscalYear> <accountNumber>");
            return 2;
        }

        // The host's main window, large enough for the dialogs that center on it.
        using var mainWindow = new Form { Text = "Host", StartPosition = FormStartPosition.Manual, Bounds = new System.Drawing.Rectangle(0, 0, 800, 600) };
        mainWindow.Show();
        try
        {
            ConfigurarEntorn.VfpDotNetSetup(mainWindow.Handle.ToInt32());
            Console.WriteLine("Setup complete.");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Setup: {ex.Message}");
        }

        if (args[0] == "certificate")
        {
            var certificate = CertificateHelper.PickCertificate();
            Console.WriteLine(certificate == null
                ? "No certificate was chosen."
                : $"{certificate.Subject}, valid from {certificate.NotBefore:d} to {certificate.NotAfter:d}");
        }
        else
        {
            AccountDashboard.Show(args[1], args[2], int.Parse(args[3]), int.Parse(args[4]));
        }

        return 0;
    }
}
