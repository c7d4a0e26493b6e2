using System;
using System.Data.Entity.Core.Metadata.Edm;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[assembly: EdmRelationship("BrightPayModel", "SubcontractorPayslipPiecePayment", "SubcontractorPayslip", RelationshipMultiplicity.ZeroOrOne, typeof(Belvovan.UK.BrightPay.Data.SubcontractorPayslip), "PiecePayment", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.PiecePayment), true)]

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A payment for pieces of work at a piece rate, on a payslip or a subcontractor's payslip.
    /// </summary>
    public partial class PiecePayment : IPayslipItem, ISubcontractorPayslipItem
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? SubcontractorPayslipId
        {
            get
            {
                return _SubcontractorPayslipId;
            }
            set
            {
                if (_SubcontractorPayslipId != value)
                {
                    ReportPropertyChanging("SubcontractorPayslipId");
                    _SubcontractorPayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SubcontractorPayslipId");
                }
            }
        }
        private long? _SubcontractorPayslipId;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipPiecePayment", "SubcontractorPayslip")]
        public SubcontractorPayslip SubcontractorPayslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipPiecePayment", "SubcontractorPayslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipPiecePayment", "SubcontractorPayslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SubcontractorPayslip> SubcontractorPayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipPiecePayment", "SubcontractorPayslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipPiecePayment", "SubcontractorPayslip", value);
                }
            }
        }

        #endregion

        public PiecePayment()
        {
        }

        /// <summary>
        /// A new payment at the piece rate's default rate on a payslip or subcontractor payslip,
        /// after its other piece payments, liable to PAYE and National Insurance.
        /// </summary>
        public PiecePayment(IStatement statement, PieceRate pieceRate) : this()
        {
            PieceRate = pieceRate;
            Rate = pieceRate.DefaultRate;
            IsPayeDeducted = true;
            IsNationalInsuranceDeducted = true;
            Order = statement.GetItemsMaxOrder(GetType()) + 1;
            if (statement is Payslip payslip)
            {
                Payslip = payslip;
            }
            else if (statement is SubcontractorPayslip subcontractorPayslip)
            {
                SubcontractorPayslip = subcontractorPayslip;
            }
        }

        /// <summary>
        /// The payslip or subcontractor payslip the payment is on.
        /// </summary>
        public IStatement Statement => (IStatement)Payslip ?? SubcontractorPayslip;

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        /// <summary>
        /// Recalculates the statement the payment is on, if it is in a file.
        /// </summary>
        public void OnChanged()
        {
            if (EntityState != EntityState.Detached)
            {
                Statement?.Calculate();
            }
        }
    }

    public partial class PieceRate
    {
        /// <summary>
        /// The name a piece rate is offered under: its overriding title form, else its name.
        /// </summary>
        public string TitleForm => string.IsNullOrEmpty(OverridingTitleForm) ? Name : OverridingTitleForm;
    }
}
