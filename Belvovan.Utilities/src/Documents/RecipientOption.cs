/*
 * Holds a recipient's type, name, address, optional password and a default-selection flag, which
 * neither constructor sets. The four-argument constructor sets IsPasswordProtected from the
 * password: null or "" gives false. The five-argument constructor takes the flag as given.
 */
namespace Belvovan.Utilities.Documents
{
   public class RecipientOption
   {
      public string Type { get; set; }
      public string Name { get; set; }
      public string Address { get; set; }
      public bool IsPasswordProtected { get; set; }
      public string Password { get; set; }
      public bool IsSelectedByDefault { get; set; }

      #region Constructors

      public RecipientOption(string type, string name, string address, string password)
         : this(type, name, address, !string.IsNullOrEmpty(password), password) { }

      public RecipientOption(string type, string name, string address, bool isPasswordProtected, string password)
      {
         this.Type = type;
         this.Name = name;
         this.Address = address;
         this.IsPasswordProtected = isPasswordProtected;
         this.Password = password;
      }

      #endregion
   }
}
