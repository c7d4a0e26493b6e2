/*
 * Value sets for end-of-year returns: return kind, due or not due, compression format and which
 * parts a submission carries.
 */
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public enum ReturnType
    {
        original,
        amended
    }

    public enum AreDueOrAreNotDue
    {
        AreDue,
        AreNotDue
    }

    public enum CompressionType
    {
        zip,
        gzip
    }

    public enum SubmissionType
    {
        complete,
        P14Part,
        P35Part
    }
}
