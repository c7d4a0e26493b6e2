/*
 * Declares two exception types: one requiring a message and one taking none.
 */
using System;

namespace Belvovan.Windows.Importing
{
    public class ImportFailedException : Exception
    {
        public ImportFailedException(string message)
            : base(message) { }
    }
    
    public class NoDataException : Exception { }
}
