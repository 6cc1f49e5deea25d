using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Obravo.Vfp.Utilities.Certificates.Extensions;

namespace Obravo.Vfp.Utilities.Certificates;

public static class CertificateHelper
{
    #region Choose from certificate store and show details
    /// <summary>
    /// Shows a form to select a certificate. If a certificate is selected, it is returned.
    /// </summary>
    /// <returns>
    /// Returns the selected certificate, or null if the user cancels or no certificate is selected.
    /// </returns>
    public static X509Certificate2? PickCertificate(X509Certificate2? certificate = null)
    {
        using var pickCertificate = new PickCertificate(certificate);
        // The cursor is shown before the modal dialog opens, with ConfigurarEntorn.VfpWindow as
        // its owner.
        ConfigurarEntorn.ShowCursor();
        pickCertificate.ShowDialog(ConfigurarEntorn.VfpWindow);
        // Only an OK result returns the form's CurrentCertificate. Any other result returns null,
        // even when a certificate was passed in.
        if (pickCertificate.DialogResult == DialogResult.OK)
        {
            return pickCertificate.CurrentCertificate;
        }
        return null;
    }
    #endregion

    #region Load X509Certificate2


    /// <summary>
    /// Loads X509Certificate2 from file.
    /// </summary>
    /// <param name="fileName">File name.</param>
    /// <param name="password">Certificate password.</param>
    /// <returns></returns>
    public static X509Certificate2 LoadFromFile(string fileName, string password)
    {
        // Exportable lets the private key loaded from the file be exported again later.
        return new X509Certificate2(fileName, password, X509KeyStorageFlags.Exportable);
    }

    /// <summary>
    /// Loads X509Certificate2 from raw data.
    /// </summary>
    /// <param name="rawData">Raw data.</param>
    /// <param name="password">Certificate password.</param>
    /// <returns></returns>
    public static X509Certificate2 LoadFromRawData(byte[] rawData, string password)
    {
        return new X509Certificate2(rawData, password, X509KeyStorageFlags.Exportable);
    }

    /// <summary>
    /// Displays a dialog with the contents of the certificate
    /// </summary>
    /// <param name="certificate"></param>
    public static void Show(X509Certificate2 certificate)
    {
        // A null certificate fails immediately, before the system certificate dialog is opened.
        if (certificate == null) throw new ArgumentNullException(nameof(certificate));
        X509Certificate2UI.DisplayCertificate(certificate);
    }
    /// <summary>
    /// Loads a certificate from the Windows certificate store by presenting the user with a graphical selection dialog.
    /// Only valid certificates that have a private key available are displayed for selection.
    /// </summary>
    /// <param name="storeName">The store name where to search for certificates (e.g., StoreName.My).</param>
    /// <param name="storeLocation">The store location where to search for certificates (e.g., StoreLocation.CurrentUser).</param>
    /// <returns>
    /// Returns the selected certificate with its private key, or null if no certificate is selected.
    /// </returns>
    public static X509Certificate2? LoadFromStoreInteractive(
        StoreName storeName = StoreName.My,
        StoreLocation storeLocation = StoreLocation.CurrentUser)
    {

        using X509Store store = new(storeName, storeLocation);
        store.Open(OpenFlags.OpenExistingOnly);
        var now = DateTime.Now;

        // Find valid certificates with private key
        var allCerts = store.Certificates.Find(
            X509FindType.FindByTimeValid,
            now,
            false);

        var validCertificates = allCerts.Cast<X509Certificate2>()
            .Where(c => c.HasPrivateKey)
            .ToList();

        // When the store has no certificate that is in its date range and has a private key, the
        // user is told so and no selection dialog opens.
        if (validCertificates.Count <= 0)
        {
            DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Texts.CertificateHelper_LoadFromStoreInteractive_NotFoundValidCertificates,
                Properties.Texts.CertificateHelper_LoadFromStoreInteractive_InformationTitle_Information,
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
            return null;
        }

        var x509Collection = new X509Certificate2Collection(validCertificates.ToArray());
        var collectionSelect = X509Certificate2UI.SelectFromCollection(
            x509Collection,
            Properties.Texts.CertificateHelper_LoadFromStoreInteractive_SelectCertificate,
            Properties.Texts.CertificateHelper_LoadFromStoreInteractive_SelectACertificateFromList,
            X509SelectionFlag.SingleSelection);

        X509Certificate2? selectedCertificate = null;
        // An empty result means the user cancelled the selection dialog. In that case null is
        // returned.
        if (collectionSelect.Count > 0)
        {
            // The store object itself is returned: a copy built from its RawData would carry the
            // public part only and lose the private key.
            selectedCertificate = collectionSelect[0];
        }

        // The using declaration would also dispose the store when the method returns. This call
        // closes it explicitly before the return.
        store.Close();
        return selectedCertificate;
    }


    /// <summary>
    /// Opens a file dialog asking the user to select a certificate, loads it from file and returns it.
    /// </summary>
    /// <param name="password">The password to set on the loaded certificate.</param>
    /// <param name="parentForm">Parent form of the form to be created.</param>
    /// <returns>Returns the loaded certificate, or null if an issue occurs.</returns>
    public static X509Certificate2? LoadFromFileInteractive(out string password, IWin32Window? parentForm = null)
    {
        // The out parameter is set to an empty string before anything can fail, so callers always
        // get a non-null value on the cancel and error paths.
        password = "";
        try
        {
            using OpenFileDialog openCerDialog = new();
            openCerDialog.Title = Properties.Texts.CertificateHelper_OpenFileDialog_CertificateFilesTitle;
            openCerDialog.Filter = Properties.Texts.CertificateHelper_OpenFileDialog_CertificateFilesFilter;
            openCerDialog.FilterIndex = 1;
            openCerDialog.RestoreDirectory = true;
            openCerDialog.Multiselect = false;

            var dialogResult = openCerDialog.ShowDialog(parentForm);
            if (dialogResult != DialogResult.OK)
            {
                return null;
            }

            var fileNameCertificate = openCerDialog.FileName;

            // Checked again after the dialog so that a missing file gets its own message rather
            // than the generic load error.
            if (!File.Exists(fileNameCertificate))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(parentForm,
                    string.Format(Properties.Texts.CertificateHelper_ErrorMsg_FileNotExistsLoadingCertificate, fileNameCertificate),
                    Properties.Texts.CertificateHelper_ErrorTitle_Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return null;
            }

            return LoadFromFileInteractiveGetPassword(fileNameCertificate, out password, parentForm);
        }
        catch (Exception exception)
        {
            DevExpress.XtraEditors.XtraMessageBox.Show(parentForm,
                string.Format(Properties.Texts.CertificateHelper_ErrorMsg_UnknowErrorLoadingCertificate, exception.Message),
                Properties.Texts.CertificateHelper_ErrorTitle_Error,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            return null;
        }
    }

    private static X509Certificate2? LoadFromFileInteractiveGetPassword(string fileNameCertificate, out string password, IWin32Window? parentForm = null)
    {
        password = "";
        int cont = 0;
        try
        {
            return new X509Certificate2(fileNameCertificate, (string?)null, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
        }
        catch (CryptographicException)
        {
        }

        // The file is tried once with no password first, so unprotected files load without
        // prompting. A CryptographicException there is taken to mean a password is needed, and the
        // prompt loop starts. The user gets at most 3 attempts.
        while (cont < 3)
        {
            cont++;
            password = AskPasswordToUser(parentForm);
            // AskPasswordToUser returns null when the input box gives no result, which is taken as
            // a cancel. The loop stops at once, with no further attempts and no message.
            if (password == null) return null;
            try
            {
                return new X509Certificate2(fileNameCertificate, password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            }
            catch (CryptographicException)
            {
                // On attempts 1 and 2 a warning shows how many tries remain (3 - cont, so 2 and
                // then 1). On the third attempt an error is shown instead, formatted with the
                // fixed total of 3, and the loop ends.
                if (cont < 3)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(parentForm,
                        string.Format(Properties.Texts.CertificateHelper_ErrorMsg_IncorrectPasswordThereAreAttempsRemaining, 3 - cont),
                        Properties.Texts.CertificateHelper_ErrorTitle_IncorrectPassword,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                else
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(parentForm,
                        string.Format(Properties.Texts.CertificateHelper_ErrorMsg_IncorrectPasswordZeroAttempsRemaining, 3),
                        Properties.Texts.CertificateHelper_ErrorTitle_IncorrectPassword,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
            catch (Exception exception)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(parentForm,
                    string.Format(Properties.Texts.CertificateHelper_ErrorMsg_UnknowErrorLoadingCertificate, exception.Message),
                    Properties.Texts.CertificateHelper_ErrorTitle_Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return null;
            }
        }

        // Reached only after three wrong passwords. The out password still holds the last text the
        // user entered.
        return null;
    }

    /// <summary>
    /// Shows a form to ask the user to enter the password for the certficate.
    /// </summary>
    /// <param name="parentForm">Parent form of the form to be created.</param>
    /// <returns>Returns the entered password, or null if none is entered or an issue occurs.</returns>
    public static string? AskPasswordToUser(IWin32Window? parentForm = null)
    {
        // The button shows an eye glyph. Pressing the mouse on the editor reveals the typed text,
        // and releasing it masks the text again, so the password is visible only while the button
        // is held.
        var txtPassword = new DevExpress.XtraEditors.ButtonEdit();

        var showPasswordButton = new DevExpress.XtraEditors.Controls.EditorButton
        {
            Kind = ButtonPredefines.Glyph,
            Image = Properties.Resources.eye_16x16
        };

        txtPassword.Properties.Buttons.Clear();
        txtPassword.Properties.Buttons.Add(showPasswordButton);
        txtPassword.Properties.UseSystemPasswordChar = true;
        txtPassword.Properties.MouseDown += (_, _) =>
        {
            txtPassword.Properties.UseSystemPasswordChar = false;
        };
        txtPassword.Properties.MouseUp += (_, _) =>
        {
            txtPassword.Properties.UseSystemPasswordChar = true;
        };
        var param = new DevExpress.XtraEditors.XtraInputBoxArgs
        {
            Editor = txtPassword,
            Caption = Properties.Texts.CertificateHelper_AskPasswordToUser_Title,
            Prompt = Properties.Texts.CertificateHelper_AskPasswordToUser_Prompt,
            DefaultResponse = "",
            Owner = parentForm
        };
        var result = DevExpress.XtraEditors.XtraInputBox.Show(param);
        // A null result from the input box, such as when it is cancelled, becomes null here. That
        // null is the cancel signal checked by LoadFromFileInteractiveGetPassword.
        return result?.ToString();
    }

    #endregion

    #region Detail Certificate

    /// <summary>
    /// Each value maps to a display text in GetValidityStatusStr and to a colour in
    /// CertificateInfoToHtml. A new member needs handling in both places; otherwise the HTML
    /// builder throws and shows its error line.
    /// </summary>
    public enum CertificateValidityStatus
    {
        Null,
        NotYetValid,
        Expired,
        ExpiringSoon,
        Valid
    }
    /// <summary>
    /// Checks if a certificate is exportable.
    /// </summary>
    /// <param name="certificate">The certificate to check.</param>
    /// <returns>True if it is exportable, false if not or if it needs the password to determine.</returns>
    public static bool IsExportable(X509Certificate2 certificate)
    {
        // A null certificate is reported as not exportable rather than throwing.
        return certificate != null && certificate.IsExportable();
    }

    /// <summary>
    /// Checks if the certificate validity is current based on the current date.
    /// </summary>
    /// <param name="certificate">The certificate to check.</param>
    /// <returns>True if the current date falls between the validity dates of the certificate.</returns>
    public static bool IsCurrent(X509Certificate2 certificate)
    {
        return certificate != null && certificate.IsCurrent();
    }

    /// <summary>
    /// Gets the remaining days until the certificate expires.
    /// </summary>
    /// <param name="certificate">The certificate to check.</param>
    /// <returns>The number of remaining days. Can be negative if already expired. Returns 0 if the certificate is null.</returns>
    public static int GetRemainingDays(X509Certificate2? certificate)
    {
        // A null certificate gives 0 days, the same value as a certificate expiring today.
        if (certificate == null) return 0;
        return certificate.GetRemainingDays();
    }

    /// <summary>
    /// Gets the common name associated with the certificate.
    /// </summary>
    /// <param name="certificate">The certificate to check.</param>
    /// <returns>The common name, or an empty string if not found or an issue occurs.</returns>
    public static string GetCommonName(X509Certificate2 certificate)
    {
        return certificate != null ? certificate.GetCommonName() : "";
    }

    /// <summary>
    /// Gets the expiration date of the certificate.
    /// </summary>
    /// <param name="certificate">The certificate to check.</param>
    /// <returns>The NotAfter date, or DateTime.MinValue if the certificate is null.</returns>
    public static DateTime GetValidUntil(X509Certificate2 certificate)
    {
        // DateTime.MinValue marks a missing certificate. Compare against it rather than treating
        // it as a real date.
        return certificate?.NotAfter ?? DateTime.MinValue;
    }

    /// <summary>
    /// Gets the validity status of the certificate.
    /// </summary>
    /// <param name="certificate">The certificate to check.</param>
    /// <returns>The application's validity status for the certificate.</returns>
    public static CertificateValidityStatus GetValidityStatus(X509Certificate2 certificate)
    {
        if (certificate == null)
            return CertificateValidityStatus.Null;

        // NotBefore and NotAfter are in local time, so they are compared with DateTime.Now rather
        // than UtcNow.
        var now = DateTime.Now;

        // The order of these checks matters. Not-yet-valid and expired are handled before the
        // 30-day window, so ExpiringSoon always means the certificate is currently in its validity
        // range.
        if (now < certificate.NotBefore)
            return CertificateValidityStatus.NotYetValid;

        if (now > certificate.NotAfter)
            return CertificateValidityStatus.Expired;

        // Considered "Expiring Soon" if expiring within the next 30 days
        if ((certificate.NotAfter - now).TotalDays <= 30)
            return CertificateValidityStatus.ExpiringSoon;

        return CertificateValidityStatus.Valid;
    }

    /// <summary>
    /// Gets a human-readable description of the certificate's validity status.
    /// </summary>
    /// <param name="status">The validity status.</param>
    /// <returns>The string representation of the status.</returns>
    public static string GetValidityStatusStr(CertificateValidityStatus status)
    {
        return status switch
        {
            CertificateValidityStatus.Valid => Properties.Texts.GetValidityStatusStr_CertificateValidityStatus_Valid,
            CertificateValidityStatus.ExpiringSoon => Properties.Texts.GetValidityStatusStr_CertificateValidityStatus_ExpiringSoon,
            CertificateValidityStatus.Expired => Properties.Texts.GetValidityStatusStr_CertificateValidityStatus_Expired,
            CertificateValidityStatus.NotYetValid => Properties.Texts.GetValidityStatusStr_CertificateValidityStatus_NotYetValid,
            CertificateValidityStatus.Null => Properties.Texts.GetValidityStatusStr_CertificateValidityStatus_Null,
            _ => Properties.Texts.GetValidityStatusStr_CertificateValidityStatus_Unknow,
        };
    }

    /// <summary>
    /// Generates an HTML string containing detailed information about the certificate.
    /// Important fields like dates, subject, and status are highlighted using HTML tags.
    /// </summary>
    /// <param name="certificate">The certificate to process.</param>
    /// <returns>An HTML formatted string with the certificate details.</returns>
    public static string CertificateInfoToHtml(X509Certificate2? certificate)
    {
        // A null certificate gives an empty string, not an error line.
        if (certificate == null) return "";
        try
        {
            var sb = new StringBuilder();

            // Basic Information
            sb.Append($"<b>{Properties.Texts.CertificateField_Subject}:</b> {HighlightDistinguishedNameImportantFields(EscapeHtml(certificate.Subject))}<br>");
            sb.Append("<br>");

            // Validity
            var status = GetValidityStatus(certificate);
            string statusColor;
            // Null cannot reach this switch, because the method returned early for a null
            // certificate. It is listed only so the red group covers every failing state.
            switch (status)
            {
                case CertificateValidityStatus.Null:
                case CertificateValidityStatus.NotYetValid:
                case CertificateValidityStatus.Expired:
                    statusColor = "<color=red>" + GetValidityStatusStr(status) + "</color>";
                    break;
                case CertificateValidityStatus.ExpiringSoon:
                    statusColor = "<color=darkorange>" + GetValidityStatusStr(status) + "</color>";
                    break;
                case CertificateValidityStatus.Valid:
                    statusColor = "<color=green>" + GetValidityStatusStr(status) + "</color>";
                    break;
                default:
                    // This throw is caught by the catch below, so an unmapped status shows as the
                    // red error line instead of escaping to the caller.
                    throw new ArgumentOutOfRangeException();
            }

            sb.Append($"<b>{Properties.Texts.CertificateField_Status}:</b> <b>{statusColor}</b><br>");
            sb.Append("<br>");
            sb.Append($"<b>{Properties.Texts.CertificateField_ValidFrom}:</b> {certificate.NotBefore:yyyy-MM-dd HH:mm:ss}<br>");
            sb.Append($"<b>{Properties.Texts.CertificateField_ValidTo}:</b> {certificate.NotAfter:yyyy-MM-dd HH:mm:ss}<br>");

            sb.Append("<br>");
            sb.Append($"<b>{Properties.Texts.CertificateField_PublicKeyAlgorithm}:</b> {certificate.PublicKey.Oid.FriendlyName}<br>");
            sb.Append($"<b>{Properties.Texts.CertificateField_PublicKeySize}:</b> {GetPublicKeySize(certificate)} bits<br>");

            sb.Append($"<b>{Properties.Texts.CertificateField_HasPrivateKey}:</b> <b><color={(certificate.HasPrivateKey ? "green" : "red")}>{(certificate.HasPrivateKey ? Properties.Texts.CertificateField_Yes : Properties.Texts.CertificateField_No)}</color></b><br>");
            sb.Append("<br>");
            sb.Append($"<b>{Properties.Texts.CertificateField_Issuer}:</b> {EscapeHtml(certificate.Issuer)}<br>");
            sb.Append("<br>");
            sb.Append($"<b>{Properties.Texts.CertificateField_Version}:</b> {certificate.Version}<br>");
            sb.Append($"<b>{Properties.Texts.CertificateField_SignatureAlgorithm}:</b> {certificate.SignatureAlgorithm.FriendlyName}<br>");
            sb.Append($"<b>{Properties.Texts.CertificateField_SerialNumber}:</b> {FormatSerialNumber(certificate.SerialNumber)}<br>");
            sb.Append($"<b>{Properties.Texts.CertificateField_Thumbprint}:</b> {FormatThumbprint(certificate.Thumbprint)}<br>");

            // Extensions
            sb.Append("<br>");
            var ekuExtension = GetEnhancedKeyUsage(certificate);
            if (!string.IsNullOrEmpty(ekuExtension))
            {
                sb.Append($"<b>{Properties.Texts.CertificateField_EnhancedKeyUsage}:</b><br>{ekuExtension}<br>");
            }

            var basicConstraintsExtension = GetBasicConstraints(certificate);
            if (!string.IsNullOrEmpty(basicConstraintsExtension))
            {
                sb.Append($"<b>{Properties.Texts.CertificateField_BasicConstraints}:</b><br>{basicConstraintsExtension}<br>");
            }
            return sb.ToString();
        }
        catch (Exception ex)
        {
            // Any failure while reading certificate fields replaces the whole summary with a
            // single red line. The message is escaped because it can contain angle brackets.
            return $"<color=red>{Properties.Texts.CertificateField_ErrorDisplayingCertificateInformation}: {EscapeHtml(ex.Message)}</color>";
        }
    }

    /// <summary>
    /// Colours the CN, O and E/EMAIL parts of a distinguished name. Each pattern takes the value up
    /// to the next comma and ignores case. For example, "CN=Foo, O=Bar" becomes a blue bold CN=Foo
    /// and a dark-orange bold O=Bar.
    /// </summary>
    private static string HighlightDistinguishedNameImportantFields(string distinguishedName)
    {
        // Blank input is returned as it is. Any regex failure returns the input unhighlighted
        // rather than failing the summary.
        if (string.IsNullOrWhiteSpace(distinguishedName))
            return distinguishedName;

        try
        {
            var importantFields = new Dictionary<string, string>
            {
                { "CN=", "blue" },
                { "O=", "darkorange" },
                { "E=", "purple" },
                { "EMAIL=", "purple" }
            };

            string result = distinguishedName;

            foreach (var field in importantFields)
            {
                string key = field.Key;
                string color = field.Value;
                string pattern = key + @"([^,]+)";
                result = System.Text.RegularExpressions.Regex.Replace(result, pattern, match =>
                    $"<color={color}><b>{key}{match.Groups[1].Value}</b></color>",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }

            return result;
        }
        catch
        {
            return distinguishedName;
        }
    }

    /// <summary>
    /// Ampersand is replaced first. Otherwise the &amp; inside the entities added by the later
    /// replacements would be escaped a second time.
    /// </summary>
    private static string EscapeHtml(string? text)
    {
        if (string.IsNullOrEmpty(text)) return string.Empty;
        return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
    }
    /// <summary>
    /// Groups the serial number hex string into colon-separated pairs. For example, "0A1B2C"
    /// becomes "0A:1B:2C".
    /// </summary>
    private static string FormatSerialNumber(string? serialNumber)
    {
        if (string.IsNullOrWhiteSpace(serialNumber))
            return Properties.Texts.CertificateField_NotApply;

        // Remove spaces
        var clean = serialNumber.Replace(" ", "");

        // It must be an even number of characters to be valid formatted hex
        if (clean.Length % 2 != 0)
            return serialNumber;

        var formatted = new StringBuilder();
        for (int i = 0; i < clean.Length; i += 2)
        {
            if (i > 0) formatted.Append(':');
            formatted.Append(clean.Substring(i, 2));
        }
        return formatted.ToString();
    }

    /// <summary>
    /// Groups the thumbprint into upper-case pairs separated by spaces. For example, "ab12cd"
    /// becomes "AB 12 CD".
    /// </summary>
    private static string FormatThumbprint(string? thumbprint)
    {
        if (string.IsNullOrEmpty(thumbprint))
            return Properties.Texts.CertificateField_NotApply;

        var formatted = new StringBuilder();
        for (int i = 0; i < thumbprint.Length; i += 2)
        {
            if (i > 0) formatted.Append(' ');
            // A trailing single character on an odd-length input is not written. Only the
            // separator before it is added.
            if (i + 2 <= thumbprint.Length)
                formatted.Append(thumbprint.Substring(i, 2).ToUpper());
        }
        return formatted.ToString();
    }

    /// <summary>
    /// Reading PublicKey.Key can throw for key algorithms the framework cannot turn into a key
    /// object. In that case the size shows as the unknown text instead of breaking the summary.
    /// </summary>
    private static string GetPublicKeySize(X509Certificate2 certificate)
    {
        try
        {
            return certificate.PublicKey.Key.KeySize.ToString();
        }
        catch
        {
            return Properties.Texts.CertificateField_Unknow;
        }
    }

    /// <summary>
    /// Returns the multi-line formatted text of the extension, escaped, or an empty string when it
    /// is absent or unreadable. An empty string makes CertificateInfoToHtml omit the section
    /// entirely.
    /// </summary>
    private static string GetEnhancedKeyUsage(X509Certificate2 certificate)
    {
        try
        {
            var ekuOid = "2.5.29.37"; // Enhanced Key Usage OID
            var ekuExtension = certificate.Extensions[ekuOid];
            return ekuExtension != null ? EscapeHtml(ekuExtension.Format(true)) : string.Empty;
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Same contract as GetEnhancedKeyUsage: the escaped text, or an empty string so the section is
    /// skipped.
    /// </summary>
    private static string GetBasicConstraints(X509Certificate2 certificate)
    {
        try
        {
            var bcOid = "2.5.29.19"; // Basic Constraints OID
            var bcExtension = certificate.Extensions[bcOid];
            return bcExtension != null ? EscapeHtml(bcExtension.Format(true)) : string.Empty;
        }
        catch
        {
            return string.Empty;
        }
    }
    #endregion
}
