using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data.Dps
{
    /// <summary>
    /// What was done with a coding notice retrieved from HMRC: applied to the employee or ignored.
    /// A notice with an action is no longer open; re-opening it deletes the action.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "EmployeeCodingNoticeAction")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class EmployeeCodingNoticeAction : EntityObject, IEntity
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get { return _Id; }
            set { if (_Id != value) { ReportPropertyChanging("Id"); _Id = StructuralObject.SetValidValue(value); ReportPropertyChanged("Id"); } }
        }
        private long _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public EmployeeCodingNoticeType Type
        {
            get { return _Type; }
            set { if (_Type != value) { ReportPropertyChanging("Type"); _Type = value; ReportPropertyChanged("Type"); } }
        }
        private EmployeeCodingNoticeType _Type;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long SequenceNumber
        {
            get { return _SequenceNumber; }
            set { if (_SequenceNumber != value) { ReportPropertyChanging("SequenceNumber"); _SequenceNumber = StructuralObject.SetValidValue(value); ReportPropertyChanged("SequenceNumber"); } }
        }
        private long _SequenceNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime IssueDate
        {
            get { return _IssueDate; }
            set { if (_IssueDate != value) { ReportPropertyChanging("IssueDate"); _IssueDate = StructuralObject.SetValidValue(value); ReportPropertyChanged("IssueDate"); } }
        }
        private DateTime _IssueDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime ActionDate
        {
            get { return _ActionDate; }
            set { if (_ActionDate != value) { ReportPropertyChanging("ActionDate"); _ActionDate = StructuralObject.SetValidValue(value); ReportPropertyChanged("ActionDate"); } }
        }
        private DateTime _ActionDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsIgnored
        {
            get { return _IsIgnored; }
            set { if (_IsIgnored != value) { ReportPropertyChanging("IsIgnored"); _IsIgnored = StructuralObject.SetValidValue(value); ReportPropertyChanged("IsIgnored"); } }
        }
        private bool _IsIgnored;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EmployeeName
        {
            get { return _EmployeeName; }
            set { if (_EmployeeName != value) { ReportPropertyChanging("EmployeeName"); _EmployeeName = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("EmployeeName"); } }
        }
        private string _EmployeeName;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string NationalInsuranceNumber
        {
            get { return _NationalInsuranceNumber; }
            set { if (_NationalInsuranceNumber != value) { ReportPropertyChanging("NationalInsuranceNumber"); _NationalInsuranceNumber = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("NationalInsuranceNumber"); } }
        }
        private string _NationalInsuranceNumber;

        /// <summary>
        /// What the notice said, and for an applied one what was changed.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Description
        {
            get { return _Description; }
            set { if (_Description != value) { ReportPropertyChanging("Description"); _Description = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Description"); } }
        }
        private string _Description;

        /// <summary>
        /// Ticked in the coding notices dialog's history.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { if (_isSelected != value) { OnPropertyChanging("IsSelected"); _isSelected = value; OnPropertyChanged("IsSelected"); } }
        }
        private bool _isSelected;

        /// <summary>
        /// Opens the notice again by deleting this action; what was applied stays as it is. The
        /// notice (null when it was not retrieved this time) is assessed again against the
        /// employees.
        /// </summary>
        public void Reopen(Entities context, EmployeeCodingNotice notice)
        {
            context.DeleteObject(this);
            notice?.Assess(context);
        }

        public override string ToString()
        {
            return $"{Type} {SequenceNumber} ({IssueDate:dd/MM/yyyy}) {EmployeeName}: {(IsIgnored ? "ignored" : Description)} on {ActionDate:dd/MM/yyyy}";
        }
    }
}
