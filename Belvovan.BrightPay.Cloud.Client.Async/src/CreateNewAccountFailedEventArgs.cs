/*
 * Error arguments for a failed account creation. They add two flags that tell validation failures
 * apart from existing-account failures, plus the server's message with surrounding whitespace
 * trimmed.
 */
using System;

using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class CreateNewAccountFailedEventArgs : CloudClientErrorEventArgs
    {
        public bool IsInputValidationError { get; set; }
        public bool IsAccountAlreadyExistsError { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// output is passed to the base and then read for its Message, so it must not be null. A
        /// null Message stays null through the ?. operator.
        /// </summary>
        public CreateNewAccountFailedEventArgs(bool isInputValidationError, bool isAccountAlreadyExistsError, BaseOutput output, string identity)
            : base(output, identity)
        {
            IsInputValidationError = isInputValidationError;
            IsAccountAlreadyExistsError = isAccountAlreadyExistsError;
            Message = output.Message?.Trim();
        }
    }
}
