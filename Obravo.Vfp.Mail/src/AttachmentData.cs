/*
 * Immutable pair of a required attachment file path and the name it is sent under; a null or
 * whitespace path throws ArgumentException.
 */
using System;
using System.IO;

namespace Obravo.Vfp.Mail
{
    public class AttachmentData
    {
        public string FilePath { get; }
        public string FileName { get; }

        public AttachmentData(string filePath) : this(filePath, null) { }

        public AttachmentData(string filePath, string fileName)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new ArgumentException("File path cannot be null or whitespace.", nameof(filePath));
            }

            FilePath = filePath;
            // A null or whitespace name falls back to the path's last segment, so
            // "docs/report.pdf" gives "report.pdf".
            FileName = string.IsNullOrWhiteSpace(fileName) ? Path.GetFileName(filePath) : fileName;
        }
    }
}
