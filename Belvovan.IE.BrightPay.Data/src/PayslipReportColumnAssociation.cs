/*
 * Links one PayslipReport to one PayslipReportColumn and holds the settings for that column within
 * that report. Width, Order, ResultsOrderPriority and IsReverseResultsOrder sit alongside the
 * column's own DefaultWidth, Order, DefaultResultsOrderPriority and
 * IsReverseResultsOrderByDefault. The two foreign ids are plain scalars, while Column and Report
 * resolve through the RelationshipManager with the same change-notifying setter pattern as the
 * column entity. GetReportColumn hands the column out as IReportColumn for code that works through
 * the reporting interfaces.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.IE.BrightPay.Data.Reporting;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// IsReference=true lets DataContract serialization handle the cycle that runs through
    /// Column.ReportColumnAssociations back to this object.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PayslipReportColumnAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class PayslipReportColumnAssociation : EntityObject, IReportColumnAssociation, IEntity
    {
        /// <summary>
        /// Returns the Column navigation value, so it gives null when the related column has not
        /// been loaded or attached. It does not look the column up from PayslipReportColumnId.
        /// </summary>
        public IReportColumn GetReportColumn()
        {
            return Column;
        }

        /// <summary>
        /// Entity key, so once the entity is tracked it follows the same rule as other key
        /// properties: Entity Framework rejects changes to it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    // Changing before the write and Changed after it let the context capture the
                    // original value and then mark the property modified.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// Id of the report side, stored next to the Report navigation property further down.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long PayslipReportId
        {
            get
            {
                return _PayslipReportId;
            }
            set
            {
                if (_PayslipReportId != value)
                {
                    ReportPropertyChanging("PayslipReportId");
                    _PayslipReportId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipReportId");
                }
            }
        }
        private long _PayslipReportId;
    
        /// <summary>
        /// Id of the column side, stored next to the Column navigation property further down.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long PayslipReportColumnId
        {
            get
            {
                return _PayslipReportColumnId;
            }
            set
            {
                if (_PayslipReportColumnId != value)
                {
                    ReportPropertyChanging("PayslipReportColumnId");
                    _PayslipReportColumnId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipReportColumnId");
                }
            }
        }
        private long _PayslipReportColumnId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double Width
        {
            get
            {
                return _Width;
            }
            set
            {
                // With double, != treats NaN as different from itself, so each NaN assignment
                // raises notifications.
                if (_Width != value)
                {
                    ReportPropertyChanging("Width");
                    _Width = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Width");
                }
            }
        }
        private double _Width;
    
        /// <summary>
        /// An int here, while the column's Order is a decimal. A fractional column order such as
        /// 2.5 has no exact counterpart in this field.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private int _Order;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> ResultsOrderPriority
        {
            get
            {
                return _ResultsOrderPriority;
            }
            set
            {
                // Lifted comparison: null against null skips notification, while null against 0
                // raises it.
                if (_ResultsOrderPriority != value)
                {
                    ReportPropertyChanging("ResultsOrderPriority");
                    _ResultsOrderPriority = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ResultsOrderPriority");
                }
            }
        }
        private Nullable<int> _ResultsOrderPriority;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsReverseResultsOrder
        {
            get
            {
                return _IsReverseResultsOrder;
            }
            set
            {
                if (_IsReverseResultsOrder != value)
                {
                    ReportPropertyChanging("IsReverseResultsOrder");
                    _IsReverseResultsOrder = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsReverseResultsOrder");
                }
            }
        }
        private bool _IsReverseResultsOrder;

        /// <summary>
        /// Uses the same relationship name as PayslipReportColumn.ReportColumnAssociations. Setting
        /// this property also updates that collection on the old and new columns, and null detaches
        /// the association from its column.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumn")]
        public PayslipReportColumn Column
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReportColumn>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumn").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReportColumn>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumn").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PayslipReportColumn> ColumnReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReportColumn>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumn");
            }
            // A null reference is ignored, so this property cannot clear the column link.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PayslipReportColumn>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumn", value);
                }
            }
        }
    
        /// <summary>
        /// Getter returns null while the related PayslipReport is neither loaded nor attached;
        /// assigning null removes the link to the report.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportPayslipReportColumnAssociation", "PayslipReport")]
        public PayslipReport Report
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReport").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReport").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PayslipReport> ReportReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReport");
            }
            // As with ColumnReference, null is ignored, and InitializeRelatedReference only
            // attaches a supplied reference object.
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReport", value);
                }
            }
        }
    
        /// <summary>
        /// Explicit interface implementation exposes the tracked EntityState through IEntity only.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }
    }
}
