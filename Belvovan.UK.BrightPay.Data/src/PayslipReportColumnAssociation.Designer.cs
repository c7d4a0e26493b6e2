namespace Belvovan.UK.BrightPay.Data
{
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PayslipReportColumnAssociation")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class PayslipReportColumnAssociation : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IEntity, Belvovan.UK.BrightPay.Data.Reporting.IReportColumnAssociation
    {
        private long _Id = default(long);

        private long _PayslipReportId = default(long);

        private long _PayslipReportColumnId = default(long);

        private global::System.Double _Width = default(global::System.Double);

        private global::System.Int32 _Order = default(global::System.Int32);

        private global::System.Nullable<global::System.Int32> _ResultsOrderPriority = default(global::System.Nullable<global::System.Int32>);

        private bool _IsReverseResultsOrder = default(bool);

        public Belvovan.UK.BrightPay.Data.Reporting.IReportColumn GetReportColumn() => Column;

        global::System.Data.Entity.EntityState IEntity.EntityState
        {
            get
            {
                return EntityState;
            }
        }

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.ReportPropertyChanging("Id");
                    _Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.ReportPropertyChanging("PayslipReportId");
                    _PayslipReportId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipReportId");
                }
            }
        }
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.ReportPropertyChanging("PayslipReportColumnId");
                    _PayslipReportColumnId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipReportColumnId");
                }
            }
        }
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Double Width
        {
            get
            {
                return _Width;
            }
            set
            {
                if (_Width != value)
                {
                    this.ReportPropertyChanging("Width");
                    _Width = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Width");
                }
            }
        }
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    this.ReportPropertyChanging("Order");
                    _Order = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Order");
                }
            }
        }
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> ResultsOrderPriority
        {
            get
            {
                return _ResultsOrderPriority;
            }
            set
            {
                if (_ResultsOrderPriority != value)
                {
                    this.ReportPropertyChanging("ResultsOrderPriority");
                    _ResultsOrderPriority = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ResultsOrderPriority");
                }
            }
        }
    
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.ReportPropertyChanging("IsReverseResultsOrder");
                    _IsReverseResultsOrder = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsReverseResultsOrder");
                }
            }
        }
    
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumn")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Belvovan.UK.BrightPay.Data.PayslipReportColumn Column
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightPay.Data.PayslipReportColumn>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumn").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightPay.Data.PayslipReportColumn>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumn").Value = value;
            }
        }

        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<Belvovan.UK.BrightPay.Data.PayslipReportColumn> ColumnReference
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightPay.Data.PayslipReportColumn>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumn");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.UK.BrightPay.Data.PayslipReportColumn>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumn", value);
                }
            }
        }
    
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportPayslipReportColumnAssociation", "PayslipReport")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Belvovan.UK.BrightPay.Data.PayslipReport Report
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightPay.Data.PayslipReport>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReport").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightPay.Data.PayslipReport>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReport").Value = value;
            }
        }

        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<Belvovan.UK.BrightPay.Data.PayslipReport> ReportReference
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightPay.Data.PayslipReport>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReport");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.UK.BrightPay.Data.PayslipReport>("BrightPayModel.PayslipReportPayslipReportColumnAssociation", "PayslipReport", value);
                }
            }
        }
    }
}
