using System;
using System.ComponentModel;
using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Data
{
    #region IEmployee

    /// <summary>
    /// Implementers must raise the change notifications around setter changes so the online service
    /// can track edits to employee records.
    /// </summary>
    public interface IEmployee : INotifyPropertyChanging, INotifyPropertyChanged
    {
        string Guid { get; }
        string Name { get; }
        bool CloudIsSelfServiceEnabled { get; set; }
        string EmailAddress { get; set; }
        /// <summary>
        /// Read and written per employee; RandomisePassword replaces this value, so it is not fixed
        /// once set.
        /// </summary>
        string DocumentPassword { get; set; }

        // Address fields
        string AddressLine1 { get; set; }
        string AddressLine2 { get; set; }
        string AddressLine3 { get; set; }
        string AddressLine4 { get; set; }
        string PostCode { get; set; }

        /// <summary>
        /// Held as a number rather than a name; the mapping to countries is not defined here.
        /// </summary>
        int Country { get; set; }
        string Nationality { get; set; }
        string PassportNumber { get; set; }

        void UpdateEmailAddress(string value);
        void UpdatePhoneNumber(string value);
        void UpdateMobileNumber(string value);
        void UpdateEmergencyContact(string name, string relationship, string phone, string mobile, string address, string notes);

        /// <summary>
        /// Returns an IDay object for the specified date.
        /// </summary>
        IDay GetDay(DateTime date);

        /// <summary>
        /// Replaces the DocumentPassword property with a new password.
        /// </summary>
        void RandomisePassword();

        /// <summary>
        /// Applies this employee's part of a PAD request to the payslip of the request's period.
        /// </summary>
        void ProcessPadRequest(ClientPadRequestModel padRequest, ClientPadRequestEmployee padEmployee);
    }

    #endregion

    #region IEmployer

    /// <summary>
    /// Both jurisdiction variants extend IEmployer, so shared code can work on either through that
    /// base.
    /// </summary>
    public interface IEmployerUK : IEmployer, INotifyPropertyChanging, INotifyPropertyChanged
    {
        string EmployerPayeReferenceNumber { get; }
        string EmployerPayeOfficeNumber { get; }
        /// <summary>
        /// Nullable, so an employer may have no staging date.
        /// </summary>
        DateTime? AeStagingDate { get; }
    }

    public interface IEmployerIE : IEmployer, INotifyPropertyChanging, INotifyPropertyChanged
    {
        string EmployerRegistrationNumber { get; }
    }

    #endregion
}
