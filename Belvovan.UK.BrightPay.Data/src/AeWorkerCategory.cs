/*
 * Classifies a worker for AE as an eligible jobholder, non-eligible jobholder, entitled worker or
 * non-enrolled worker, with Description text giving each a readable label.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    [EdmEnumType(NamespaceName="BrightPayModel", Name="AeWorkerCategory")]
    [DataContract]
    public enum AeWorkerCategory
    {
        [EnumMember]
        [Description("Eligible Jobholder")]
        EligibleJobholder = 1,
        [EnumMember]
        [Description("Non-Eligible Jobholder")]
        NonEligibleJobholder = 2,
        [EnumMember]
        [Description("Entitled Worker")]
        EntitledWorker = 3,
        /// <summary>
        /// The member name is shorter than its Description, and a data-contract serializer writes
        /// the member name.
        /// </summary>
        [EnumMember]
        [Description("Non-Enrolled Worker")]
        NonEnrolled = 4,
    }
}
