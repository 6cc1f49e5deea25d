/*
 * Supplies certificates for the tests. Every certificate shares one RSA key created when the class
 * loads, which lets a PFX pair any generated DER with its private key. Public builds key-less
 * certificates from the DER alone, while WithKey goes through a PFX with password secret and
 * exportable key storage.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Mono.Security.X509;
using Mono.Security.X509.Extensions;

namespace Security.Tests.Utilities;

/// <summary>
/// Builds self-signed test certificates (DER or PFX) with chosen dates through Mono.Security.
/// </summary>
internal static class TestCertificates
{
    /// <summary>
    /// The same key is both the subject key and the signing key, so each certificate is self-signed
    /// with matching issuer and subject.
    /// </summary>
    private static readonly RSA Key = new RSACryptoServiceProvider(1024);

    public static byte[] Der(string subject, DateTime notBefore, DateTime notAfter, bool extensions = false)
    {
        // Version 3 is required for the optional extensions, and the fixed serial gives the four
        // hex pairs that the HTML test expects.
        var builder = new X509CertificateBuilder(3)
        {
            SerialNumber = new byte[] { 0x0A, 0x1B, 0x2C, 0x3D },
            IssuerName = subject,
            SubjectName = subject,
            NotBefore = notBefore,
            NotAfter = notAfter,
            SubjectPublicKey = Key,
            Hash = "SHA256",
        };
        if (extensions)
        {
            builder.Extensions.Add(new BasicConstraintsExtension { CertificateAuthority = false });
            var eku = new ExtendedKeyUsageExtension();
            eku.KeyPurpose.Add("1.3.6.1.5.5.7.3.2");
            builder.Extensions.Add(eku);
        }
        return builder.Sign(Key);
    }

    public static byte[] Pfx(byte[] der, string password)
    {
        var pkcs12 = new PKCS12 { Password = password };
        pkcs12.AddCertificate(new Mono.Security.X509.X509Certificate(der));
        // The shared key is added as an encrypted key bag under the same password, which is what
        // gives loaded copies a private key.
        pkcs12.AddPkcs8ShroudedKeyBag(Key);
        return pkcs12.GetBytes();
    }

    /// <summary>A certificate without private key, valid from <paramref name="notBefore"/> to <paramref name="notAfter"/>.</summary>
    public static X509Certificate2 Public(DateTime notBefore, DateTime notAfter, string subject = "CN=Test Company, O=Obravo")
        => new(Der(subject, notBefore, notAfter));

    /// <summary>A certificate with its private key, loaded from a PFX.</summary>
    public static X509Certificate2 WithKey(DateTime notBefore, DateTime notAfter, bool extensions = false)
        => new(Pfx(Der("CN=Test Company, O=Obravo", notBefore, notAfter, extensions), "secret"), "secret", X509KeyStorageFlags.Exportable);
}
