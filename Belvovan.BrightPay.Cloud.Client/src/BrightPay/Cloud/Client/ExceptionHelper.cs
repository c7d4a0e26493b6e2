/*
 * Flattens an exception chain into one text block, outermost exception first, recursing through
 * each InnerException.
 */
using System;
using System.Text;

namespace Belvovan.BrightPay.Cloud.Client
{
    public static class ExceptionHelper
    {
        public static string GetExceptionDetail(Exception ex)
        {
            StringBuilder sbMessage = new StringBuilder();
            PopulateExceptionDetails(ex, sbMessage);
            return sbMessage.ToString();
        }

        /// <summary>
        /// Collates nested (inner) exception information recursively.
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="sbMessage"></param>
        public static void PopulateExceptionDetails(Exception ex, StringBuilder sbMessage)
        {
            // Each level adds message, type name and stack trace, each followed by a blank line,
            // so one inner exception yields six blocks. A null StackTrace adds only a line break.
            sbMessage.AppendLine(ex.Message).AppendLine();
            sbMessage.AppendLine(ex.GetType().ToString()).AppendLine();
            sbMessage.AppendLine(ex.StackTrace).AppendLine();
            if (ex.InnerException != null)
            {
                PopulateExceptionDetails(ex.InnerException, sbMessage);
            }
        }
    }
}
