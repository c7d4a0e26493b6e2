/*
 * Describes a section numbering style as an Entity Framework entity: a required name, a
 * comma-separated list of labels in Array and a Separator. It is linked to the contracts settings
 * and privacy policies that use it. Scalar setters report each real change to the object context,
 * and the collection properties go through the RelationshipManager with the association names in
 * the constants. Parse turns a path of zero-based indices into a heading label. It looks each
 * index up in the split Array, upper-cases the first label and joins the rest with Separator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Objects.DataClasses;

namespace Belvovan.IE.BrightContracts.Data
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightContracts", Name = "SectionNumberingStyle")]
    [DataContract(IsReference = true)]
    public class SectionNumberingStyle : EntityObject
    {
        /// <summary>
        /// Namespace-qualified association names for the RelationshipManager; each must match the
        /// relationship in the corresponding EdmRelationshipNavigationProperty attribute below.
        /// </summary>
        private const string SettingsRelationship = "BrightContracts.SectionNumberingStyleContractsSettings";
        private const string PolicyRelationship = "BrightContracts.SectionNumberingStylePrivacyPolicy";

        private int _Id;
        private string _Name;
        private string _Array;
        private string _Separator;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int Id
        {
            get { return _Id; }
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    // Passing false makes a null Name raise a ConstraintException instead of being
                    // stored.
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Comma-separated labels that Parse indexes from zero. Spaces are kept, so "a, b" yields "
        /// b" as the second label.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Array
        {
            get { return _Array; }
            set
            {
                if (_Array != value)
                {
                    ReportPropertyChanging("Array");
                    _Array = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Array");
                }
            }
        }

        /// <summary>
        /// Placed before every label after the first; Parse returns an empty string while this or
        /// Array is null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Separator
        {
            get { return _Separator; }
            set
            {
                if (_Separator != value)
                {
                    ReportPropertyChanging("Separator");
                    _Separator = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Separator");
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "SectionNumberingStyleContractsSettings", "ContractsSettings")]
        public EntityCollection<ContractsSettings> ContractsSettings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractsSettings>(SettingsRelationship, "ContractsSettings");
            }
            set
            {
                // A null assignment is ignored, and the current collection stays in place.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractsSettings>(SettingsRelationship, "ContractsSettings", value);
                }
            }
        }

        /// <summary>
        /// The privacy policies using this style: the many end of SectionNumberingStylePrivacyPolicy
        /// (PrivacyPolicy.SectionNumberingStyleId), so a collection.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "SectionNumberingStylePrivacyPolicy", "PrivacyPolicy")]
        public EntityCollection<PrivacyPolicy> PrivacyPolicies
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PrivacyPolicy>(PolicyRelationship, "PrivacyPolicy");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PrivacyPolicy>(PolicyRelationship, "PrivacyPolicy", value);
                }
            }
        }

        /// <summary>
        /// Split once on first use and cached for the instance; the Array setter does not reset it,
        /// so Parse keeps using the first split.
        /// </summary>
        private string[] _stringArray;
        private string[] StringArray { get { return _stringArray ?? (_stringArray = Array.Split(',')); } }

        /// <summary>
        /// Each number indexes the labels directly. With Array "a,b,c", Separator "." and numbers
        /// 1, 0, the result is "B.a ". Every non-early result ends with a space, and an empty
        /// sequence gives " ". An index outside the list throws IndexOutOfRangeException.
        /// </summary>
        public string Parse(IEnumerable<int> numbers)
        {
            if (Array == null || Separator == null)
                return "";

            var s = "";
            var first = true;
            foreach (var n in numbers)
            {
                if (!first)
                {
                    s += Separator;
                    s += StringArray[n];
                }
                else
                {
                    // Only the first label is upper-cased, using the current culture; later labels
                    // keep their stored case.
                    s += StringArray[n].ToUpper();
                }

                // Cleared after the first number, so every later number takes the separator
                // branch.
                if (first)
                {
                    first = false;
                }
            }
            return s + " ";
        }
    }
}
