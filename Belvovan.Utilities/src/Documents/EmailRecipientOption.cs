/*
 * Holds one email recipient's type, name, address and optional password; one constructor infers
 * password protection from the password it is given.
 */
using System;

namespace Belvovan.Utilities.Documents
{
    public class EmailRecipientOption
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public bool IsPasswordProtected { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Neither constructor sets this, so it stays false until assigned.
        /// </summary>
        public bool IsSelectedByDefault { get; set; }

        /// <summary>
        /// A null or empty password yields IsPasswordProtected false; any other string yields true.
        /// </summary>
        public EmailRecipientOption(string type, string name, string address, string password):
            this(type, name, address, !string.IsNullOrEmpty(password), password)
        {
        }


        /// <summary>
        /// Stores the flag exactly as passed, without checking it against password.
        /// </summary>
        public EmailRecipientOption(string type, string name, string address, bool isPasswordProtected, string password)
        {
            Type = type;
            Name = name;
            Address = address;
            IsPasswordProtected = isPasswordProtected;
            Password = password;
        }
    }
}
