/*
 * Drives the certificate picker form on the UI thread. Shown directly with a certificate, it
 * displays the helper's HTML summary and enables Accept; without one, it shows a placeholder and
 * disables Accept. When opened through the helper, a timer clicks a button once the dialog
 * appears: Accept returns the certificate and Cancel returns null.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using Obravo.Vfp.Utilities.Certificates;
using Xunit;

namespace Security.Tests.Utilities;

[Collection("Global state")]
public class PickCertificateTests
{
    private static Control Find(Form form, string name) => form.Controls.Find(name, true).Single();

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Form_ShowsTheCertificateDetailsOrThePlaceholder(bool withCertificate)
    {
        var certificate = withCertificate ? TestCertificates.WithKey(DateTime.Now.AddDays(-1), DateTime.Now.AddDays(100)) : null;
        using var form = new PickCertificate(certificate);

        form.Show();
        var info = Find(form, "lblCertificateInfo").Text;
        var acceptEnabled = Find(form, "btnAccept").Enabled;
        form.Close();

        Assert.Equal(withCertificate, acceptEnabled);

        Assert.Equal("Choose your certificate", form.Text);
        if (withCertificate)
            Assert.Equal(CertificateHelper.CertificateInfoToHtml(certificate), info);
        else
            Assert.Equal("The certificate information will be displayed here.", info);
    }

    [Theory]
    [InlineData("btnAccept", true)]
    [InlineData("btnCancel", false)]
    public void PickCertificate_ReturnsTheCertificateOnlyOnAccept(string button, bool returned)
    {
        var certificate = TestCertificates.WithKey(DateTime.Now.AddDays(-1), DateTime.Now.AddDays(100));
        // The Windows Forms timer ticks on the message loop that the modal dialog runs, so it can
        // find and click the open dialog; it stops itself on the first hit so only one click
        // happens.
        using var timer = new Timer { Interval = 100 };
        timer.Tick += (_, _) =>
        {
            var dialog = Application.OpenForms.OfType<PickCertificate>().FirstOrDefault();
            if (dialog == null) return;
            timer.Stop();
            ((SimpleButton)Find(dialog, button)).PerformClick();
        };
        timer.Start();

        var result = CertificateHelper.PickCertificate(certificate);

        Assert.Equal(returned ? certificate : null, result);
        // The closed dialog is disposed and no longer listens to the default look and feel.
        var styleChanged = (Delegate)typeof(UserLookAndFeel).GetField("StyleChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(UserLookAndFeel.Default);
        // With no handlers attached the field is null, and the check runs over an empty array.
        Assert.DoesNotContain(styleChanged?.GetInvocationList() ?? [], handler => handler.Target is PickCertificate);
    }
}
