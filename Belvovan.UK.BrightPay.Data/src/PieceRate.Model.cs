using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A rate paid per unit of work done (a piece), and the names its units are shown under.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "PieceRate")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PieceRate : EntityObject, IEntity
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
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
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? ImportedId
        {
            get
            {
                return _ImportedId;
            }
            set
            {
                if (_ImportedId != value)
                {
                    ReportPropertyChanging("ImportedId");
                    _ImportedId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ImportedId");
                }
            }
        }
        private long? _ImportedId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                if (_Guid != value)
                {
                    ReportPropertyChanging("Guid");
                    _Guid = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string OverridingTitleForm
        {
            get
            {
                return _OverridingTitleForm;
            }
            set
            {
                if (_OverridingTitleForm != value)
                {
                    ReportPropertyChanging("OverridingTitleForm");
                    _OverridingTitleForm = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OverridingTitleForm");
                }
            }
        }
        private string _OverridingTitleForm;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string OverridingSingularForm
        {
            get
            {
                return _OverridingSingularForm;
            }
            set
            {
                if (_OverridingSingularForm != value)
                {
                    ReportPropertyChanging("OverridingSingularForm");
                    _OverridingSingularForm = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OverridingSingularForm");
                }
            }
        }
        private string _OverridingSingularForm;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string OverridingPluralForm
        {
            get
            {
                return _OverridingPluralForm;
            }
            set
            {
                if (_OverridingPluralForm != value)
                {
                    ReportPropertyChanging("OverridingPluralForm");
                    _OverridingPluralForm = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OverridingPluralForm");
                }
            }
        }
        private string _OverridingPluralForm;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal DefaultRate
        {
            get
            {
                return _DefaultRate;
            }
            set
            {
                if (_DefaultRate != value)
                {
                    ReportPropertyChanging("DefaultRate");
                    _DefaultRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultRate");
                }
            }
        }
        private decimal _DefaultRate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAvailableToEmployees
        {
            get
            {
                return _IsAvailableToEmployees;
            }
            set
            {
                if (_IsAvailableToEmployees != value)
                {
                    ReportPropertyChanging("IsAvailableToEmployees");
                    _IsAvailableToEmployees = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAvailableToEmployees");
                }
            }
        }
        private bool _IsAvailableToEmployees;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAvailableToSubcontractors
        {
            get
            {
                return _IsAvailableToSubcontractors;
            }
            set
            {
                if (_IsAvailableToSubcontractors != value)
                {
                    ReportPropertyChanging("IsAvailableToSubcontractors");
                    _IsAvailableToSubcontractors = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAvailableToSubcontractors");
                }
            }
        }
        private bool _IsAvailableToSubcontractors;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PieceRatePiecePayment", "PiecePayment")]
        public EntityCollection<PiecePayment> PiecePayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PiecePayment>("BrightPayModel.PieceRatePiecePayment", "PiecePayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PiecePayment>("BrightPayModel.PieceRatePiecePayment", "PiecePayment", value);
                }
            }
        }

        #endregion
    }
}
