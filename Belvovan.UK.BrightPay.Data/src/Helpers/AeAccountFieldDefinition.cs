using System.Collections.Generic;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data.Helpers
{
    /// <summary>
    /// How each provider field behaves. A persistent field holds a standing choice for the employee (salary sacrifice, pay code,
    /// a premium) and is carried to the next payslip and into the next year's file; the others (reasons for an incorrect
    /// contribution, an opt-out date) belong to the one payslip they were given on.
    /// </summary>
    public class AeAccountFieldDefinition
    {
        public AeAccountField Field { get; }

        public bool IsPersistent { get; }

        private AeAccountFieldDefinition(AeAccountField field, bool isPersistent)
        {
            Field = field;
            IsPersistent = isPersistent;
        }

        public static readonly IList<AeAccountFieldDefinition> Definitions = new List<AeAccountFieldDefinition>
        {
            new AeAccountFieldDefinition(AeAccountField.Nest_IncorrectReason, false),
            new AeAccountFieldDefinition(AeAccountField.NowPensions_IsSalarySacrifice, true),
            new AeAccountFieldDefinition(AeAccountField.NowPensions_PayCode, true),
            new AeAccountFieldDefinition(AeAccountField.NowPensions_FallbackSchemeCode, true),
            new AeAccountFieldDefinition(AeAccountField.PeoplesPension_IncorrectReason, false),
            new AeAccountFieldDefinition(AeAccountField.PeoplesPension_InsurancePremium, true),
            new AeAccountFieldDefinition(AeAccountField.PeoplesPension_OptOutPeriodStartDate, false),
            new AeAccountFieldDefinition(AeAccountField.LegalAndGeneral_IncorrectReason, false),
            new AeAccountFieldDefinition(AeAccountField.LegalAndGeneral_IncorrectReasonDate, false),
            new AeAccountFieldDefinition(AeAccountField.Aviva_IsSalaryExchange, true),
            new AeAccountFieldDefinition(AeAccountField.Penfold_IsSalarySacrifice, true),
        };

        public static IEnumerable<AeAccountField> GetPersistentAeAccountFields()
        {
            return Definitions.Where(e => e.IsPersistent).Select(e => e.Field);
        }
    }
}
