/*
 * Checks the mail value types: a blank display name becomes an empty string, a blank attachment
 * file name falls back to the file-name part of the path, and a null or whitespace address or path
 * throws ArgumentException.
 */
using System;
using Obravo.Vfp.Mail;
using Xunit;

namespace Security.Tests.Mail
{
    public class EmailAddressAndAttachmentTests
    {
        /// <summary>
        /// Example: path /docs/report.pdf with no file name gives report.pdf, while an explicit
        /// Informe.pdf wins over the path.
        /// </summary>
        [Theory]
        [InlineData(null, "", "/docs/report.pdf", null, "report.pdf")]
        [InlineData(" ", "", "report.pdf", " ", "report.pdf")]
        [InlineData("Anna Puig", "Anna Puig", "/docs/report.pdf", "Informe.pdf", "Informe.pdf")]
        public void BlankNamesFallBack(string name, string expectedName, string path, string fileName, string expectedFileName)
        {
            var address = new EmailAddress("anna@obravo.cat", name);
            var attachment = new AttachmentData(path, fileName);

            Assert.Equal(("anna@obravo.cat", expectedName), (address.Address, address.Name));
            Assert.Equal((path, expectedFileName), (attachment.FilePath, attachment.FileName));
        }

        [Theory]
        [InlineData(null)]
        [InlineData(" ")]
        public void BlankAddressOrPath_Throws(string blank)
        {
            Assert.Throws<ArgumentException>(() => new EmailAddress(blank));
            Assert.Throws<ArgumentException>(() => new AttachmentData(blank));
        }
    }
}
