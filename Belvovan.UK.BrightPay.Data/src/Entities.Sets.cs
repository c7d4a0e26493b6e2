using System.Data.Entity.Core.Objects;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Entities
    {
        public ObjectSet<HourlyPaymentDepartmentAssociation> HourlyPaymentDepartmentAssociations => _hourlyPaymentDepartmentAssociations ?? (_hourlyPaymentDepartmentAssociations = CreateObjectSet<HourlyPaymentDepartmentAssociation>("HourlyPaymentDepartmentAssociations"));
        private ObjectSet<HourlyPaymentDepartmentAssociation> _hourlyPaymentDepartmentAssociations;

        public ObjectSet<DailyPaymentDepartmentAssociation> DailyPaymentDepartmentAssociations => _dailyPaymentDepartmentAssociations ?? (_dailyPaymentDepartmentAssociations = CreateObjectSet<DailyPaymentDepartmentAssociation>("DailyPaymentDepartmentAssociations"));
        private ObjectSet<DailyPaymentDepartmentAssociation> _dailyPaymentDepartmentAssociations;

        public ObjectSet<GatewayMessage> GatewayMessages => _gatewayMessages ?? (_gatewayMessages = CreateObjectSet<GatewayMessage>("GatewayMessages"));
        private ObjectSet<GatewayMessage> _gatewayMessages;
    }
}
