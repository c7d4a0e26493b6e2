/*
 * Maps a section numbering style as an Entity Framework entity with a name, a comma-separated
 * label list in Array and a Separator, linked to the ContractsSettings that use it. Parse turns a
 * sequence of zero-based indices into a numbering label by looking each index up in the split
 * label list and joining the results with Separator. The split list is built the first time it is
 * needed and cached on the instance.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Net.Mail;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightContracts.Data
{
    [EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="SectionNumberingStyle")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class SectionNumberingStyle : EntityObject
    {
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Id in the schema.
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
                // Only a real change raises the Changing and Changed reports that mark the entity
                // modified; assigning the current value does nothing.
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
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
    
        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                    OnNameChanging(value);
                    ReportPropertyChanging("Name");
                    // Passing false marks Name as non-nullable, so a null Name is rejected with an
                    // exception.
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                    OnNameChanged();
                }
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
    
        /// <summary>
        /// There are no comments for Array in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Array
        {
            get
            {
                return _Array;
            }
            set
            {
                if (_Array != value)
                {
                    OnArrayChanging(value);
                    ReportPropertyChanging("Array");
                    // Array holds the labels as one comma-separated string; StringArray splits it
                    // on commas, and the index of each label in the result is its number.
                    _Array = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Array");
                    OnArrayChanged();
                }
            }
        }
        private string _Array;
        partial void OnArrayChanging(string value);
        partial void OnArrayChanged();
    
        /// <summary>
        /// There are no comments for Separator in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Separator
        {
            get
            {
                return _Separator;
            }
            set
            {
                if (_Separator != value)
                {
                    OnSeparatorChanging(value);
                    ReportPropertyChanging("Separator");
                    _Separator = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Separator");
                    OnSeparatorChanged();
                }
            }
        }
        private string _Separator;
        partial void OnSeparatorChanging(string value);
        partial void OnSeparatorChanged();

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for ContractsSettings in the schema.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "SectionNumberingStyleContractsSettings", "ContractsSettings")]
        public EntityCollection<ContractsSettings> ContractsSettings
        {
            get
            {
                // Returns the settings that point at this style through the association; the
                // setter below ignores null and otherwise initializes the collection.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractsSettings>("BrightContractsModel.SectionNumberingStyleContractsSettings", "ContractsSettings");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractsSettings>("BrightContractsModel.SectionNumberingStyleContractsSettings", "ContractsSettings", value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Cache for the split labels, filled on first access to StringArray.
        /// </summary>
        private string[] _stringArray;

        private string[] StringArray
        {
            get
            {
                // The split happens once per instance, so later assignments to Array on the same
                // instance do not change the cached labels.
                return _stringArray ?? (_stringArray = Array.Split(','));
            }
        }

        /// <summary>
        /// Builds a label such as the heading prefix for a nested section, e.g. Array "a,b,c",
        /// Separator "." and numbers [0, 2] give "A" then ".c", returning "A.c ".
        /// </summary>
        public string Parse(IEnumerable<int> numbers)
        {
            // Returns an empty string with no trailing space when either Array or Separator is
            // missing, before StringArray splits anything.
            if (Array == null || Separator == null)
            {
                return "";
            }
			
            var returnValue = "";
            var first = true;
            // Each number is used directly as a zero-based index into the labels, so a value
            // outside the split list throws IndexOutOfRangeException.
            foreach (var number in numbers)
            {
                // Every label after the first is preceded by Separator and kept in its stored
                // case.
                if (!first)
                {
                    returnValue += Separator;
                    returnValue += StringArray[number];
                }
                else
                {
                    // Only the first label is upper-cased.
                    returnValue += StringArray[number].ToUpper();
                }
                if (first)
                {
                    first = false;
                }
            }
            // A trailing space is always appended, so an empty sequence of numbers returns a
            // single space.
            return returnValue + " ";
        }
    }
}
