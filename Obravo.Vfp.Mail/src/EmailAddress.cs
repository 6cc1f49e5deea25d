/*
 * Immutable mail address with an optional display name; a null or whitespace address throws
 * ArgumentException, so Address always holds text.
 */
using System;

namespace Obravo.Vfp.Mail
{
    public class EmailAddress
    {
        public string Address { get; }
        public string Name { get; }

        public EmailAddress(string address) : this(address, null)
        {
        }

        public EmailAddress(string address, string name)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                throw new ArgumentException("Email address cannot be null or whitespace.", nameof(address));
            }

            Address = address;
            // A null or whitespace name becomes an empty string, so Name is never null.
            Name = string.IsNullOrWhiteSpace(name) ? string.Empty : name;
        }
    }
}
