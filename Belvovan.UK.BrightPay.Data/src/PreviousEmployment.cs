/*
 * Holds one previous-employment record as an Entity Framework complex object, stored inside an
 * owning entity rather than under a key of its own. Each mapped setter acts only when the new
 * value differs: it reports the coming change, stores the value through
 * StructuralObject.SetValidValue, then reports the completed change. The CumulativeTax and
 * ActualCumulativeTax setters also recompute CalculatedCumulativeTax. That value prefers the
 * actual figure and falls back to the cumulative one. It carries no EDM or data-member attribute,
 * so it is neither persisted nor serialized.
 */
#region Using Directives

using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

#endregion

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// DataContract with IsReference true makes the serializer keep object identity, so one
    /// instance shared by several owners is written once and referenced afterwards.
    /// </summary>
    [Serializable]
    [EdmComplexTypeAttribute(NamespaceName = "BrightPayModel", Name = "PreviousEmployment")]
    [DataContractAttribute(IsReference = true)]
    public class PreviousEmployment : global::System.Data.Entity.Core.Objects.DataClasses.ComplexObject
    {
        #region Simple Properties
        /// <summary>
        /// Written only through the CalculatedCumulativeTax setter, which
        /// UpdateCalculatedCumulativeTax calls whenever either tax input changes.
        /// </summary>
        private Nullable<decimal> _calculatedCumulativeTax;
        /// <summary>
        /// The setter raises only the PropertyChanged notification, without the
        /// ReportPropertyChanging/ReportPropertyChanged pair the mapped properties use, because the
        /// change tracker has no column for this value.
        /// </summary>
        public Nullable<decimal> CalculatedCumulativeTax
        {
            get
            {
                return _calculatedCumulativeTax;
            }
            set
            {
                // Nullable decimal equality treats null and null as equal and ignores scale, so
                // assigning 1.00 while 1.0 is held leaves 1.0 stored and raises no notification.
                if (_calculatedCumulativeTax != value)
                {
                    _calculatedCumulativeTax = value;
                    OnPropertyChanged("CalculatedCumulativeTax");
                }
            }
        }

        /// <summary>
        /// Both change hooks run the same recomputation, since either input can alter the result.
        /// </summary>
        private void OnCumulativeTaxChanged()
        {
            UpdateCalculatedCumulativeTax();
        }

        private void OnActualCumulativeTaxChanged()
        {
            UpdateCalculatedCumulativeTax();
        }

        /// <summary>
        /// With ActualCumulativeTax 500 and CumulativeTax 450 the result is 500. With
        /// ActualCumulativeTax null and CumulativeTax 450 it is 450. When both are null it is null.
        /// An actual value of 0 still wins, because only null triggers the fallback.
        /// </summary>
        private void UpdateCalculatedCumulativeTax()
        {
            // The property is read once into a local, so the null check and the Value read see the
            // same value.
            var cumulativeTax = ActualCumulativeTax;

            CalculatedCumulativeTax = cumulativeTax != null
                                          ? (decimal?)cumulativeTax.Value
                                          : CumulativeTax;
        }

        /// <summary>
        /// String comparison in the setter is by value, so assigning an equal but distinct string
        /// instance raises no change events.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EmployerPayeOfficeNumber
        {
            get
            {
                return _EmployerPayeOfficeNumber;
            }
            set
            {
                if (_EmployerPayeOfficeNumber != value)
                {
                    ReportPropertyChanging("EmployerPayeOfficeNumber");
                    // Passing true as the nullable flag lets null through. With false,
                    // SetValidValue would reject null with a constraint exception.
                    _EmployerPayeOfficeNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmployerPayeOfficeNumber");
                }
            }
        }
        private string _EmployerPayeOfficeNumber;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EmployerPayeReferenceNumber
        {
            get
            {
                return _EmployerPayeReferenceNumber;
            }
            set
            {
                if (_EmployerPayeReferenceNumber != value)
                {
                    ReportPropertyChanging("EmployerPayeReferenceNumber");
                    _EmployerPayeReferenceNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmployerPayeReferenceNumber");
                }
            }
        }
        private string _EmployerPayeReferenceNumber;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> LeaveDate
        {
            get
            {
                return _LeaveDate;
            }
            set
            {
                if (_LeaveDate != value)
                {
                    ReportPropertyChanging("LeaveDate");
                    _LeaveDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LeaveDate");
                }
            }
        }
        private Nullable<global::System.DateTime> _LeaveDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> CumulativePay
        {
            get
            {
                return _CumulativePay;
            }
            set
            {
                if (_CumulativePay != value)
                {
                    ReportPropertyChanging("CumulativePay");
                    _CumulativePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativePay");
                }
            }
        }
        private Nullable<decimal> _CumulativePay;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> CumulativeTax
        {
            get
            {
                return _CumulativeTax;
            }
            set
            {
                if (_CumulativeTax != value)
                {
                    ReportPropertyChanging("CumulativeTax");
                    // For nullable value types SetValidValue applies no null restriction, so null
                    // is accepted here just as it is for the other numeric fields.
                    _CumulativeTax = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeTax");
                    // The recompute runs after the field is stored and the change reported, so
                    // UpdateCalculatedCumulativeTax reads the new CumulativeTax. Moving it earlier
                    // would compute from the old value.
                    OnCumulativeTaxChanged();
                }
            }
        }
        private Nullable<decimal> _CumulativeTax;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string TaxCode
        {
            get
            {
                return _TaxCode;
            }
            set
            {
                if (_TaxCode != value)
                {
                    ReportPropertyChanging("TaxCode");
                    _TaxCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TaxCode");
                }
            }
        }
        private string _TaxCode;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<bool> IsPeriodOneBasis
        {
            get
            {
                return _IsPeriodOneBasis;
            }
            set
            {
                if (_IsPeriodOneBasis != value)
                {
                    ReportPropertyChanging("IsPeriodOneBasis");
                    _IsPeriodOneBasis = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPeriodOneBasis");
                }
            }
        }
        /// <summary>
        /// Unlike the other fields, this one starts as false rather than null, so a fresh instance
        /// reports false until it is assigned.
        /// </summary>
        private Nullable<bool> _IsPeriodOneBasis = false;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<decimal> ActualCumulativeTax
        {
            get
            {
                return _ActualCumulativeTax;
            }
            set
            {
                if (_ActualCumulativeTax != value)
                {
                    ReportPropertyChanging("ActualCumulativeTax");
                    _ActualCumulativeTax = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ActualCumulativeTax");
                    // As with CumulativeTax, this must follow the field write. Setting
                    // ActualCumulativeTax back to null makes CalculatedCumulativeTax fall back to
                    // CumulativeTax.
                    OnActualCumulativeTaxChanged();
                }
            }
        }
        private Nullable<decimal> _ActualCumulativeTax;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<int> PeriodNumber
        {
            get
            {
                return _PeriodNumber;
            }
            set
            {
                if (_PeriodNumber != value)
                {
                    ReportPropertyChanging("PeriodNumber");
                    // No range or consistency check is applied here, and PeriodNumber is not kept
                    // in step with PeriodNumberIdentifier; each is stored as given.
                    _PeriodNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodNumber");
                }
            }
        }
        private Nullable<int> _PeriodNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PeriodNumberIdentifier
        {
            get
            {
                return _PeriodNumberIdentifier;
            }
            set
            {
                if (_PeriodNumberIdentifier != value)
                {
                    ReportPropertyChanging("PeriodNumberIdentifier");
                    // The nullable flag is true, so the identifier may be cleared to null without
                    // error.
                    _PeriodNumberIdentifier = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PeriodNumberIdentifier");
                }
            }
        }
        private string _PeriodNumberIdentifier;

        #endregion
    }
}
