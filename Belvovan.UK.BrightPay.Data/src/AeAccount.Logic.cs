using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeAccount : IEntityWithContext
    {
        public Entities Context { get; set; }

        /// <summary>
        /// The provider's name, as the account type describes it.
        /// </summary>
        public string Name => Type.GetDescription();

        /// <summary>
        /// A change to the account's enrolments means they must be sent again: an account that submits through the
        /// provider's API goes back to none sent, one that submits a file goes back to none created.
        /// </summary>
        public void InvalidateEnrolmentSubmissionStatus()
        {
            EnrolmentSubmissionStatus = SubmissionMethod == AeAccountSubmissionMethod.Csv ? AeEnrolmentSubmissionStatus.CsvNoneCreated : AeEnrolmentSubmissionStatus.ApiNoneSent;
        }
    }
}
