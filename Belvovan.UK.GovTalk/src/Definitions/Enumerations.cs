/*
 * Enumerations used as field types by the GovTalk message definitions; member names are the
 * literal lower-case values those fields hold, such as request or yes.
 */
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions
{
    public enum Processed
    {
        /// <summary>
        /// Processed lists no before yes while YesNoType lists yes first, so their numbers differ:
        /// no is 0 here but 1 in YesNoType.
        /// </summary>
        no,
        yes
    }

    public enum YesNoType
    {
        yes,
        no
    }

    public enum Qualifier
    {
        request,
        acknowledgement,
        response,
        poll,
        error
    }

    public enum Function
    {
        list,
        read,
        delete,
        add,
        submit
    }

    public enum Transformation
    {
        XML,
        HTML,
        text
    }

    public enum Result
    {
        pass,
        fail
    }

    public enum Method
    {
        clear,
        MD5,
        W3Csigned
    }

    public enum ErrorType
    {
        fatal,
        recoverable,
        business,
        warning
    }

    public enum YesType
    {
        yes
    }
}
