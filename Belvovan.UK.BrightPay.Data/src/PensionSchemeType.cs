using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A kind of pension scheme (the ids of PensionSchemeTypeId), in the order schemes offer them.
    /// </summary>
    public class PensionSchemeType
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public int Order { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public partial class Entities
    {
        public static List<PensionSchemeType> PensionSchemeTypes => new List<PensionSchemeType>
        {
            new PensionSchemeType { Id = PensionSchemeTypeId.Stakeholder, Name = "Stakeholder", Order = 1 },
            new PensionSchemeType { Id = PensionSchemeTypeId.PersonalPensionPlan, Name = "Personal pension plan", Order = 2 },
            new PensionSchemeType { Id = PensionSchemeTypeId.GroupPersonalPensionPlan, Name = "Group personal pension plan", Order = 3 },
            new PensionSchemeType { Id = PensionSchemeTypeId.ContractedOutSalaryRelated, Name = "Contracted-out salary related", Order = 4 },
            new PensionSchemeType { Id = PensionSchemeTypeId.ContractedInSalaryRelated, Name = "Contracted-in salary related", Order = 5 },
            new PensionSchemeType { Id = PensionSchemeTypeId.FreeStandingAdditionalVoluntaryContribution, Name = "Free-standing additional voluntary contribution", Order = 6 },
            new PensionSchemeType { Id = PensionSchemeTypeId.Other, Name = "Other", Order = 7 }
        };
    }

    public partial class PensionScheme
    {
        /// <summary>
        /// Removes the scheme from the file.
        /// </summary>
        public void Delete(Entities context)
        {
            context.DeleteObject(this);
        }
    }
}
