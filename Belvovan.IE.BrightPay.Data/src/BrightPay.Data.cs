/*
 * Defines two Entity Framework entity classes: SavedString, which stores text values grouped under
 * a key, and SavingsScheme, which holds a named scheme's default employee and employer
 * contributions and its transactions. Every scalar setter does nothing when the value is
 * unchanged; otherwise it wraps the assignment in ReportPropertyChanging and ReportPropertyChanged
 * so the owning context's change tracker records the edit. SavedString's static helpers and
 * SavingsScheme.Delete only mark objects as added or deleted on the context passed in. Those
 * changes stay pending until that context is saved. SavingsScheme's deletion works through its
 * transactions before it removes the scheme itself.
 */
using System.Data.Entity;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{

    #region Entities

    /// <summary>
    /// Entity holding one remembered string value for a given Key; several rows can share a Key,
    /// each with its own Value.
    /// </summary>
    [System.Serializable()]
    [System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="SavedString")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class SavedString : System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Primitive Properties
        
        /// <summary>
        /// Entity key of the row, declared non-nullable in the model.
        /// </summary>
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Skipping equal values keeps an unchanged assignment from marking the entity as
                // modified.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Key
        {
            get
            {
                return _Key;
            }
            set
            {
                if (_Key != value)
                {
                    this.ReportPropertyChanging("Key");
                    // SetValidValue with isNullable false rejects null, matching the
                    // IsNullable=false attribute above.
                    this._Key = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Key");
                }
            }
        }
        private string _Key;
    
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                if (_Value != value)
                {
                    this.ReportPropertyChanging("Value");
                    // Same null rule as Key; Add trims the stored Value, so values written through
                    // that helper never carry surrounding whitespace.
                    this._Value = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Value");
                }
            }
        }
        private string _Value;
    
        /// <summary>
        /// Nullable timestamp; none of the helpers in this class read or set it.
        /// </summary>
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime? DateLastUsed
        {
            get
            {
                return _DateLastUsed;
            }
            set
            {
                if (_DateLastUsed != value)
                {
                    this.ReportPropertyChanging("DateLastUsed");
                    this._DateLastUsed = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DateLastUsed");
                }
            }
        }
        private global::System.DateTime? _DateLastUsed;

        #endregion

        #region Public Members

        /// <summary>
        /// Returns null, not an empty sequence, when the context is missing or the prefix is null,
        /// empty or whitespace, so callers must check for null before enumerating. Otherwise it
        /// returns a deferred LINQ to Entities query, which runs only when enumerated. Key must
        /// match exactly, while the prefix test ignores case. For example, prefix "Ab" becomes "ab"
        /// and matches a stored "ABC", because "ABC" lowercases to "abc". The prefix is not
        /// trimmed, so " Ab" matches only values that begin with a space.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<string> Match(Entities context, string key, string prefix)
        {
            if (context == null || string.IsNullOrWhiteSpace(prefix)) return null;

			// Lowercasing both the prefix and the stored value inside the query is what makes
			// StartsWith case-insensitive.
			var lowerPrefix = prefix.ToLower();
			return from e in context.SavedStrings where e.Key == key && e.Value.ToLower().StartsWith(lowerPrefix) select e.Value;
        }

        /// <summary>
        /// Queues a new row for key and the trimmed value unless a row with that exact pair already
        /// exists. A null or empty key, or a null, empty or whitespace value, makes the call do
        /// nothing. A key made only of spaces is still accepted, because only IsNullOrEmpty is
        /// applied to the key.
        /// </summary>
        public static void Add(Entities context, string key, string value)
        {
            if (context == null || string.IsNullOrEmpty(key) || string.IsNullOrWhiteSpace(value)) return;

            // Trimming here and in the stored Value keeps the duplicate check aligned. For
            // example, "  Cork " is both checked and saved as "Cork".
            if (!context.SavedStrings.Any(e => e.Key == key && e.Value == value.Trim()))
            {
                context.SavedStrings.AddObject(new SavedString()
                {
                    Key = key,
                    Value = value.Trim()
                });
            }
        }

        /// <summary>
        /// Marks every row with this key and trimmed value for deletion, so matching duplicates are
        /// all removed. A null, empty or whitespace value makes the call do nothing. Unlike Add,
        /// the key is not checked for null or empty.
        /// </summary>
        public static void Delete(Entities context, string key, string value)
        {
            if (context == null || string.IsNullOrWhiteSpace(value)) return;
            // The value is trimmed in the same way Add trimmed it on insert, so values passed with
            // surrounding spaces still find their stored rows.
            foreach (var item in context.SavedStrings.Where(e => e.Key == key && e.Value == value.Trim()))
            {
                context.SavedStrings.DeleteObject(item);
            }
        }

        #endregion
    }
    
    [System.Serializable()]
    [System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="SavingsScheme")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class SavingsScheme : System.Data.Entity.Core.Objects.DataClasses.EntityObject, INotifyAfterAdded, INotifyAfterDeleted, IEntity, IEntityWithGuid 
    {
        #region Primitive Properties
        
        /// <summary>
        /// Entity key of the scheme row.
        /// </summary>
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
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
                    this._Id = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// Optional text identifier. It is nullable in the model, so SetValidValue is called with
        /// isNullable true.
        /// </summary>
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.ReportPropertyChanging("Guid");
                    this._Guid = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;
    
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.ReportPropertyChanging("Name");
                    this._Name = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;
    
        /// <summary>
        /// The enum is passed to SetValidValue as an int and cast back, which stores it under its
        /// underlying integer value.
        /// </summary>
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ContributionType DefaultEmployeeContributionType
        {
            get
            {
                return _DefaultEmployeeContributionType;
            }
            set
            {
                if (_DefaultEmployeeContributionType != value)
                {
                    this.ReportPropertyChanging("DefaultEmployeeContributionType");
                    this._DefaultEmployeeContributionType = (ContributionType)System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("DefaultEmployeeContributionType");
                }
            }
        }
        private ContributionType _DefaultEmployeeContributionType;
    
        /// <summary>
        /// Optional default amount for the employee side, kept separately from its
        /// ContributionType.
        /// </summary>
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Decimal? DefaultEmployeeContribution
        {
            get
            {
                return _DefaultEmployeeContribution;
            }
            set
            {
                if (_DefaultEmployeeContribution != value)
                {
                    this.ReportPropertyChanging("DefaultEmployeeContribution");
                    this._DefaultEmployeeContribution = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DefaultEmployeeContribution");
                }
            }
        }
        private global::System.Decimal? _DefaultEmployeeContribution;
    
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ContributionType DefaultEmployerContributionType
        {
            get
            {
                return _DefaultEmployerContributionType;
            }
            set
            {
                if (_DefaultEmployerContributionType != value)
                {
                    this.ReportPropertyChanging("DefaultEmployerContributionType");
                    this._DefaultEmployerContributionType = (ContributionType)System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("DefaultEmployerContributionType");
                }
            }
        }
        private ContributionType _DefaultEmployerContributionType;
    
        /// <summary>
        /// Optional default amount for the employer side, paired with
        /// DefaultEmployerContributionType.
        /// </summary>
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Decimal? DefaultEmployerContribution
        {
            get
            {
                return _DefaultEmployerContribution;
            }
            set
            {
                if (_DefaultEmployerContribution != value)
                {
                    this.ReportPropertyChanging("DefaultEmployerContribution");
                    this._DefaultEmployerContribution = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DefaultEmployerContribution");
                }
            }
        }
        private global::System.Decimal? _DefaultEmployerContribution;
    
        /// <summary>
        /// Optional numeric Id, nullable in the model. Nothing in this class reads it.
        /// </summary>
        [System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64? ImportedId
        {
            get
            {
                return _ImportedId;
            }
            set
            {
                if (_ImportedId != value)
                {
                    this.ReportPropertyChanging("ImportedId");
                    this._ImportedId = System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ImportedId");
                }
            }
        }
        private global::System.Int64? _ImportedId;

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// The getter always asks the relationship manager for the related collection. The setter
        /// only initializes the collection when handed a non-null value, so assigning null is
        /// silently ignored.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SavingsSchemeSavingsSchemeTransaction", "SavingsSchemeTransaction")]
        public System.Data.Entity.Core.Objects.DataClasses.EntityCollection<SavingsSchemeTransaction> Transactions
        {
            get
            {
                return ((System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsSchemeTransaction");
            }
            set
            {
                if ((value != null))
                {
                    ((System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsSchemeTransaction", value);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// New schemes start with Percentage for both contribution types. Each assignment passes
        /// through the change-notifying setters.
        /// </summary>
        public SavingsScheme()
        {
            DefaultEmployeeContributionType = ContributionType.Percentage;
            DefaultEmployerContributionType = ContributionType.Percentage;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Returns true when at least one transaction's Payslip has IsOpen false. A scheme with no
        /// transactions returns false. Each transaction's Payslip must be reachable, because the
        /// lambda reads it directly.
        /// </summary>
        public bool IsReferencedInClosedPayslips()
        {
            return Transactions.Any(e => !e.Payslip.IsOpen);
        }

        /// <summary>
        /// Deletes each transaction's department associations, then the transaction, and only after
        /// all transactions, the scheme itself. Dependent rows are marked before the objects they
        /// hang off.
        /// </summary>
        public void Delete(Entities context)
        {
            // ToList takes a copy first because deleting a transaction can remove it from the live
            // Transactions collection, which would disturb an enumeration over that collection.
            foreach (var transaction in Transactions.ToList())
            {
                transaction.DeleteDepartmentAssociations(context);
                context.DeleteObject(transaction);
            }
            context.DeleteObject(this);
        }

        #endregion

        #region Private Implementations

        /// <summary>
        /// Explicit interface implementation that exposes the EntityObject's own EntityState
        /// through IEntity without adding a public member.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }

        #endregion
    }

    #endregion
}
