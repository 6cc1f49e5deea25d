using System;
using System.Security.Cryptography.X509Certificates;

namespace Obravo.Vfp.Utilities.Certificates.Extensions;

/// <summary>
/// Extension methods behind CertificateHelper's certificate checks.
/// </summary>
public static class X509Certificate2Extensions
{
    /// <summary>
    /// True when the certificate has a private key that can be exported; false without a private
    /// key or when the export fails.
    /// </summary>
    public static bool IsExportable(this X509Certificate2 certificate)
    {
        if (!certificate.HasPrivateKey) return false;
        try
        {
            certificate.Export(X509ContentType.Pkcs12);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// True when the current local time lies between NotBefore and NotAfter.
    /// </summary>
    public static bool IsCurrent(this X509Certificate2 certificate)
    {
        var now = DateTime.Now;
        return now >= certificate.NotBefore && now <= certificate.NotAfter;
    }

    /// <summary>
    /// Whole days from today to the date of NotAfter: 0 on its last day, negative once expired.
    /// </summary>
    public static int GetRemainingDays(this X509Certificate2 certificate)
    {
        return (certificate.NotAfter.Date - DateTime.Today).Days;
    }

    /// <summary>
    /// The CN of the subject, or an empty string when there is none or it cannot be read.
    /// </summary>
    public static string GetCommonName(this X509Certificate2 certificate)
    {
        try
        {
            var parts = certificate.SubjectName.Decode(X500DistinguishedNameFlags.UseNewLines)
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var part in parts)
            {
                if (part.StartsWith("CN=", StringComparison.OrdinalIgnoreCase))
                {
                    return part.Substring(3).Trim();
                }
            }
        }
        catch
        {
            // Unreadable subject: no common name.
        }
        return "";
    }
}
