/*
 * Employee role categories as a model-mapped, serializable enum with display texts, numbered 1 to
 * 3.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
namespace Belvovan.IE.BrightPay.Data
{
    [DataContract][EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "CsoRole")]
    public enum CsoRole
    {
        [EnumMember][Description("Manager or Professional")]
        ManagerOrProfessional = 1,
        [EnumMember][Description("Clerical, Sales or Service Worker")]
        ClericalOrSalesOrService = 2,
        /// <summary>
        /// Other covers production, transport, trade and other work, as its Description shows. The
        /// member name is shorter than the text displayed.
        /// </summary>
        [EnumMember][Description("Production, Transport Worker, Tradeperson or Other")]
        Other = 3
    }
}
