/*
 * Maps each end-of-year submission kind to its display text, as an extension method that can be
 * called on the enum value.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public static class EndOfYearSubmissionTypeUtilities
    {
        public static string AsString(this EndOfYearSubmissionType type)
        {
            switch (type)
            {
                case EndOfYearSubmissionType.P35AndP14s:
                    return "P35 and P14s";

                case EndOfYearSubmissionType.AmendedP35AndP14s:
                    return "Amended P35 and P14s";

                case EndOfYearSubmissionType.P35Only:
                    return "P35 Only";

                case EndOfYearSubmissionType.AmendedP35Only:
                    return "Amended P35 Only";

                case EndOfYearSubmissionType.P14Only:
                    return "P14s Only";

                case EndOfYearSubmissionType.AmendedP14Only:
                    return "Amended P14s Only";

                // Any value outside the six named members, such as a cast integer, yields null
                // rather than text, so callers that show the result must handle null.
                default:
                    return null;
            }
        }
    }
}
