using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeAccount
    {
        public AeAccount()
        {
            Schemes.AssociationChanged += (sender, args) =>
            {
                if (args.Action == System.ComponentModel.CollectionChangeAction.Add)
                {
                    ItemAdded?.Invoke(this, new ItemEventArgs<IAeAccountItem>((IAeAccountItem)args.Element));
                }
                else if (args.Action == System.ComponentModel.CollectionChangeAction.Remove)
                {
                    ItemRemoved?.Invoke(this, new ItemEventArgs<IAeAccountItem>((IAeAccountItem)args.Element));
                }
            };
        }

        /// <summary>
        /// Raised when a scheme is added to or removed from the account.
        /// </summary>
        public event EventHandler<ItemEventArgs<IAeAccountItem>> ItemAdded;

        public event EventHandler<ItemEventArgs<IAeAccountItem>> ItemRemoved;

        // What the provider calls the account's schemes, the name that identifies one, and its login.

        public string SchemeAlias => Type == AeAccountType.NestAe || Type == AeAccountType.Aviva ? "Group" : "Scheme";

        public string SchemeNameIdentifier => Type == AeAccountType.Aviva ? "number" : "name";

        public string ReferenceAlias => "Employer reference";

        public string ApiUserIdAlias => "user ID";

        public string ApiPasswordAlias => "password";

        /// <summary>
        /// The account reference is the provider's employer reference: letters, digits and dashes.
        /// </summary>
        public string ReferenceValidationExpression => "^[A-Za-z0-9\\-]+$";

        public string ReferenceValidationMessage => $"Please enter a valid {Name} {ReferenceAlias.ToLower()}.";

        public string ReferenceValidationAdditionalInformation => $"This must exactly match the {ReferenceAlias.ToLower()} {Name} gave you, using only letters, digits and dashes.";

        /// <summary>
        /// A file can be made for part of a period; the provider's web service takes a period's contributions whole.
        /// </summary>
        public bool IsPartSubmissionEnabled => SubmissionMethod == AeAccountSubmissionMethod.Csv;

        /// <summary>
        /// Whether enrolments are sent to the provider on their own (through its web service).
        /// </summary>
        public bool IsEnrolmentFileApplicable => SubmissionMethod != AeAccountSubmissionMethod.Csv;

        public bool IsReferencedInClosedPayslips()
        {
            return Schemes.Any(e => e.IsReferencedInClosedPayslips());
        }

        /// <summary>
        /// Whether the provider's setup, as last read (NEST's groups and payment sources), differs from the account's
        /// and the user has not chosen to ignore that.
        /// </summary>
        public bool HasValidateSetupErrors()
        {
            Nest.GetCurrentSetupDetailsRequest request = Type == AeAccountType.NestAe && !IsIgnoringValidateSetupErrors ? Nest.NestWebServiceRequest.GetCurrentSetupDetailsRequest(this) : null;
            return request != null && request.Status == AeWebServiceRequestStatus.Success
                && (request.GroupComparisons.Any(e => e.Action != Nest.NestComparisonAction.None && !e.IsActioned) || request.PaymentSourceComparisons.Any(e => e.Action != Nest.NestComparisonAction.None && !e.IsActioned));
        }

        public string SetupValidationInformation => $"The {SchemeAlias.ToLower()}s or payment sources in BrightPay do not match those of your {Name} account.";

        /// <summary>
        /// Deletes the account with its schemes and what was made under them.
        /// </summary>
        public void Delete(Entities context)
        {
            foreach (AeQualifyingScheme scheme in Schemes.ToList())
            {
                scheme.Delete(context);
            }

            context.DeleteObject(this);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
