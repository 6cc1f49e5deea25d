/*
 * Exercises the certificate helper on self-signed certificates built with chosen dates. It checks
 * status classification at each boundary and its display text, and whole remaining days counted to
 * the expiry date. It also covers the null handling of each accessor, PFX loading from a file and
 * from bytes with a password, and the HTML summary for valid, expired and unreadable certificates.
 * All dates are taken relative to one Now read when the class loads, so every row measures from
 * the same instant.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Obravo.Vfp.Utilities.Certificates;
using Xunit;
using static Obravo.Vfp.Utilities.Certificates.CertificateHelper;

namespace Security.Tests.Utilities;

public class CertificateHelperTests
{
    private static readonly DateTime Now = DateTime.Now;

    /// <summary>
    /// The rows cover four cases: a start one day ahead gives NotYetValid, an expiry just past now
    /// gives Expired, and expiries just under and just over 30 days give ExpiringSoon and Valid;
    /// IsCurrent must hold for exactly the two in-date statuses.
    /// </summary>
    [Theory]
    [InlineData(1, 100, CertificateValidityStatus.NotYetValid, "Not yet valid")]
    [InlineData(-100, -0.01, CertificateValidityStatus.Expired, "Expired")]
    [InlineData(-1, 29.9, CertificateValidityStatus.ExpiringSoon, "Expiring soon")]
    [InlineData(-1, 30.1, CertificateValidityStatus.Valid, "Valid")]
    public void GetValidityStatus_AtEachBoundary(double fromDays, double toDays, CertificateValidityStatus expected, string text)
    {
        var certificate = TestCertificates.Public(Now.AddDays(fromDays), Now.AddDays(toDays));

        Assert.Equal(expected, GetValidityStatus(certificate));
        Assert.Equal(text, GetValidityStatusStr(expected));
        Assert.Equal(expected is CertificateValidityStatus.ExpiringSoon or CertificateValidityStatus.Valid, CertificateHelper.IsCurrent(certificate));
    }

    [Fact]
    public void GetValidityStatus_NullAndUnknown()
    {
        Assert.Equal(CertificateValidityStatus.Null, GetValidityStatus(null));
        Assert.Equal("No certificate", GetValidityStatusStr(CertificateValidityStatus.Null));
        // An out-of-range enum value such as 99 maps to the Unknown text.
        Assert.Equal("Unknown", GetValidityStatusStr((CertificateValidityStatus)99));
        Assert.False(CertificateHelper.IsCurrent(null));
        Assert.Equal(DateTime.MinValue, GetValidUntil(null));
    }

    /// <summary>
    /// The expiry hour varies within the day to show that only the date counts: expiring today at
    /// 23:54 gives 0, ten days ahead at noon gives 10, and three days ago gives -3.
    /// </summary>
    [Theory]
    [InlineData(10, 12, 10)]
    [InlineData(0, 23.9, 0)]
    [InlineData(-3, 12, -3)]
    public void GetRemainingDays_CountsWholeDaysToTheLastDay(int days, double hour, int expected)
    {
        var certificate = TestCertificates.Public(Now.AddDays(-10), DateTime.Today.AddDays(days).AddHours(hour));

        Assert.Equal(expected, CertificateHelper.GetRemainingDays(certificate));
    }

    [Fact]
    public void ExtensionMethods_ThroughCertificateHelper()
    {
        var withKey = TestCertificates.WithKey(Now.AddDays(-1), Now.AddDays(100));
        // This subject has no CN part, so its common name comes back empty.
        var withoutKey = TestCertificates.Public(Now.AddDays(-1), Now.AddDays(100), "O=Obravo, C=ES");

        Assert.True(CertificateHelper.IsExportable(withKey));
        Assert.False(CertificateHelper.IsExportable(withoutKey));
        Assert.False(CertificateHelper.IsExportable(null));
        Assert.Equal("Test Company", CertificateHelper.GetCommonName(withKey));
        Assert.Equal("", CertificateHelper.GetCommonName(withoutKey));
        Assert.Equal("", CertificateHelper.GetCommonName(null));
        Assert.Equal(0, CertificateHelper.GetRemainingDays(null));
    }

    [Fact]
    public void LoadFromFileAndRawData_TakeThePassword()
    {
        // The PFX holds the certificate plus the shared test key, so each loaded copy has a
        // private key and both copies share a thumbprint.
        var pfx = TestCertificates.Pfx(TestCertificates.Der("CN=Loaded", Now.AddDays(-1), Now.AddDays(100)), "pa$$");
        // GetTempFileName creates the file, and the finally block removes it even when an
        // assertion fails.
        var path = Path.GetTempFileName();
        File.WriteAllBytes(path, pfx);
        try
        {
            var fromFile = LoadFromFile(path, "pa$$");
            var fromBytes = LoadFromRawData(pfx, "pa$$");

            Assert.True(fromFile.HasPrivateKey);
            Assert.Equal("CN=Loaded", fromBytes.Subject);
            Assert.Equal(fromFile.Thumbprint, fromBytes.Thumbprint);
            Assert.ThrowsAny<CryptographicException>(() => LoadFromFile(path, "wrong"));
            Assert.ThrowsAny<CryptographicException>(() => LoadFromRawData(pfx, "wrong"));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void CertificateInfoToHtml_ValidCertificateWithKeyAndExtensions()
    {
        var certificate = TestCertificates.WithKey(Now.AddDays(-1), Now.AddDays(100), extensions: true);

        var html = CertificateInfoToHtml(certificate);

        Assert.StartsWith("<b>Subject:</b> ", html);
        Assert.Contains("<color=blue><b>CN=Test Company</b></color>", html);
        Assert.Contains("<color=darkorange><b>O=Obravo</b></color>", html);
        Assert.Contains("<b>Status:</b> <b><color=green>Valid</color></b>", html);
        Assert.Contains("<b>Has private key:</b> <b><color=green>Yes</color></b>", html);
        // The four serial bytes set by TestCertificates are expected as upper-case hex pairs
        // separated by colons.
        Assert.Matches(@"<b>Serial number:</b> ([0-9A-F]{2}:){3}[0-9A-F]{2}<br>", html);
        // The thumbprint is expected as upper-case hex pairs separated by spaces.
        Assert.Contains($"<b>Thumbprint:</b> {string.Join(" ", SplitPairs(certificate.Thumbprint.ToUpper()))}<br>", html);
        Assert.Contains("<b>Enhanced key usage:</b><br>", html);
        Assert.Contains("<b>Basic constraints:</b><br>", html);
        Assert.Equal("", CertificateInfoToHtml(null));
    }

    [Fact]
    public void CertificateInfoToHtml_ExpiredWithoutKeyOrExtensions()
    {
        var certificate = TestCertificates.Public(Now.AddDays(-100), Now.AddDays(-1));

        var html = CertificateInfoToHtml(certificate);

        Assert.Contains("<color=red>Expired</color>", html);
        Assert.Contains("<b>Has private key:</b> <b><color=red>No</color></b>", html);
        Assert.DoesNotContain("Enhanced key usage", html);
        Assert.DoesNotContain("Basic constraints", html);
    }

    [Fact]
    public void CertificateInfoToHtml_UnreadableCertificate_GivesTheRedErrorLine()
    {
        var certificate = TestCertificates.Public(Now.AddDays(-1), Now.AddDays(100));
        // Reset releases the certificate's handle, so reading its fields inside the helper fails;
        // the helper must then return its red error line instead of throwing.
        certificate.Reset();

        var html = CertificateInfoToHtml(certificate);

        Assert.StartsWith("<color=red>Error displaying the certificate information: ", html);
        Assert.EndsWith("</color>", html);
    }

    /// <summary>
    /// Splits a hex string into two-character chunks and drops a trailing odd character; ABCDEF
    /// gives AB, CD, EF.
    /// </summary>
    private static string[] SplitPairs(string hex)
    {
        var pairs = new string[hex.Length / 2];
        for (int i = 0; i < pairs.Length; i++) pairs[i] = hex.Substring(i * 2, 2);
        return pairs;
    }
}
