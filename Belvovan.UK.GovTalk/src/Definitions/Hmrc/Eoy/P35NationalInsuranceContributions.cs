/*
 * National Insurance and statutory payment totals for the P35, each a required nullable decimal
 * written with two decimal places, for example 250 as 250.00.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class P35NationalInsuranceContributions : Structure
    {
        [Node(Type = NodeType.Element, Name = "TotalNIC", IsRequired = true, StringFormat = "F02")]
        public decimal? TotalNic;
        /// <summary>
        /// One element carries the combined funding for SSP, SMP, OSPP, ASPP and SAP; nothing in
        /// this class adds up the separate amounts below, so the combined figure is set
        /// independently of them.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "SSPSMPOSPPASPPandSAPfunding", IsRequired = true, StringFormat = "F02")]
        public decimal? SspSmpOsppAsppAndSapFunding;
        [Node(Type = NodeType.Element, Name = "SSP", IsRequired = true, StringFormat = "F02")]
        public decimal? Ssp;
        [Node(Type = NodeType.Element, Name = "SMP", IsRequired = true, StringFormat = "F02")]
        public decimal? Smp;
        /// <summary>
        /// Each statutory amount except SSP has a paired compensation field, in the order SMP,
        /// OSPP, ASPP and SAP.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "SMPcompensation", IsRequired = true, StringFormat = "F02")]
        public decimal? SmpCompensation;
        [Node(Type = NodeType.Element, Name = "OSPP", IsRequired = true, StringFormat = "F02")]
        public decimal? Ospp;
        [Node(Type = NodeType.Element, Name = "OSPPcompensation", IsRequired = true, StringFormat = "F02")]
        public decimal? OsppCompensation;
        [Node(Type = NodeType.Element, Name = "ASPP", IsRequired = true, StringFormat = "F02")]
        public decimal? Aspp;
        [Node(Type = NodeType.Element, Name = "ASPPcompensation", IsRequired = true, StringFormat = "F02")]
        public decimal? AsppCompensation;
        [Node(Type = NodeType.Element, Name = "SAP", IsRequired = true, StringFormat = "F02")]
        public decimal? Sap;
        [Node(Type = NodeType.Element, Name = "SAPcompensation", IsRequired = true, StringFormat = "F02")]
        public decimal? SapCompensation;
    }
}
