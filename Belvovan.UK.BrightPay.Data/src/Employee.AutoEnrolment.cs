using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employee
    {
        /// <summary>
        /// The state pension age, in whole years, for the employee's date of birth (null without one): from it a worker is
        /// no longer an eligible jobholder. 65 for those born before 6 October 1954, 66 up to 5 March 1961, 67 up to
        /// 5 April 1978 and 68 after.
        /// </summary>
        public int? RetirementAge
        {
            get
            {
                if (DateOfBirth == null)
                {
                    return null;
                }

                DateTime dateOfBirth = DateOfBirth.Value.Date;
                return dateOfBirth < new DateTime(1954, 10, 6) ? 65 : dateOfBirth < new DateTime(1961, 3, 6) ? 66 : dateOfBirth < new DateTime(1978, 4, 6) ? 67 : 68;
            }
        }

        /// <summary>
        /// The employee's auto enrolments into qualifying schemes.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAeEnrolment", "AeEnrolment")]
        public EntityCollection<AeEnrolment> Enrolments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeEnrolment>("BrightPayModel.EmployeeAeEnrolment", "AeEnrolment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeEnrolment>("BrightPayModel.EmployeeAeEnrolment", "AeEnrolment", value);
                }
            }
        }

        /// <summary>
        /// The provider field values that stand for the employee rather than one payslip (those carried from the
        /// previous year's closed payslips).
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAeAccountFieldValue", "AeAccountFieldValue")]
        public EntityCollection<AeAccountFieldValue> AeAccountFieldValues
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeAccountFieldValue>("BrightPayModel.EmployeeAeAccountFieldValue", "AeAccountFieldValue");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeAccountFieldValue>("BrightPayModel.EmployeeAeAccountFieldValue", "AeAccountFieldValue", value);
                }
            }
        }

        // The country of an address outside the UK, and whether the employee has died: the pension providers' files report both.

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ForeignCountry
        {
            get
            {
                return _ForeignCountry;
            }
            set
            {
                if (_ForeignCountry != value)
                {
                    ReportPropertyChanging("ForeignCountry");
                    _ForeignCountry = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ForeignCountry");
                }
            }
        }
        private string _ForeignCountry;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsDeceased
        {
            get
            {
                return _IsDeceased;
            }
            set
            {
                if (_IsDeceased != value)
                {
                    ReportPropertyChanging("IsDeceased");
                    _IsDeceased = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeceased");
                }
            }
        }
        private bool _IsDeceased;
    }
}
