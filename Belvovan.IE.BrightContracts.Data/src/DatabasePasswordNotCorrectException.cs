/*
 * Signals a rejected database password, always with the fixed message below.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    using System;

    public class DatabasePasswordNotCorrectException : Exception
    {
        public DatabasePasswordNotCorrectException() : base("Incorrect password.")
        {
        }
    }
}
