namespace Belvovan.IE.BrightContracts.Data
{
    using System;
    using System.Data.EntityClient;
    using System.Data.Objects.DataClasses;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;


    #region ComplexTypes


    #endregion

    #region EntityTypes

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightContracts", Name = "ArchivedHandbook")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class ArchivedHandbook : EntityObject, IEntityWithId
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private int _Id;
        partial void OnIdChanging(int value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
                    OnDateChanging(value);
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                    OnDateChanged();
                }
            }
        }
        private global::System.DateTime _Date;
        partial void OnDateChanging(global::System.DateTime value);
        partial void OnDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte[] BinaryContent
        {
            get
            {
                return StructuralObject.GetValidValue(_BinaryContent);
            }
            set
            {
                if (!StructuralObject.BinaryEquals(_BinaryContent, value))
                {
                    OnBinaryContentChanging(value);
                    ReportPropertyChanging("BinaryContent");
                    _BinaryContent = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("BinaryContent");
                    OnBinaryContentChanged();
                }
            }
        }
        private byte[] _BinaryContent;
        partial void OnBinaryContentChanging(byte[] value);
        partial void OnBinaryContentChanged();

        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContracts", "ArchivedHandbookArchivedHandbookSection", "ArchivedHandbookSection")]
        public EntityCollection<ArchivedHandbookSection> HandbookSections
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ArchivedHandbookSection>("BrightContracts.ArchivedHandbookArchivedHandbookSection", "ArchivedHandbookSection");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ArchivedHandbookSection>("BrightContracts.ArchivedHandbookArchivedHandbookSection", "ArchivedHandbookSection", value);
                }
            }
        }

        #endregion

    }

    #endregion

    #region Complex Types

    #endregion
    
}
