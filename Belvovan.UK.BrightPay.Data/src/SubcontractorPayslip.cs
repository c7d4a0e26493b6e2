using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class SubcontractorPayslip : ISubcontractorPayslipDelegate, IEntityWithHourlyRate, IEntityWithDailyRate, IPayeeItem, IEntity
    {
        [XmlIgnore]
        public Entities Context { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1:d}", Subcontractor, TaxPeriodEndDate);
        }
    }
}
