/*
 * Plain data carriers for ROS operations: each operation (payroll lookup by period, handshake,
 * certificate install and check, log query) gets an input type and an output type. Every output
 * except the log query reports a Success flag and an ErrorMessage. Only the payroll lookup output
 * derives its message, building it from the response's validation errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.BrightPay.Cloud.Client.ROS.Custom;
using Belvovan.ROS.Model;

namespace Belvovan.BrightPay.Cloud.Client.ROS
{
    /// <summary>
    /// Datatypes for Lookup Payroll By Period
    /// </summary>
    public class LookUpPayrollReturnByPeriodInput
    {
        public string EmployerRegistrationNumber { get; set; }
        public string PeriodStartDate { get; set; }
        public string PeriodEndDate { get; set; }
		public string SoftwareVersion { get; set; }
		public string AgentTain { get; set; }
		public string CertificateThumbprint { get; set; }

    }

	public class LookUpPayrollReturnByPeriodOutput
	{

		public LookupPayrollDetailsByReturnPeriodResponse Result { get; set; }
		public bool Success { get; set; }
		/// <summary>
		/// Starts empty, so ErrorMessage yields an empty string rather than null when nothing was
		/// set and there are no validation errors.
		/// </summary>
		private string _errorMessage = string.Empty;
		public string ErrorMessage
		{
			get
			{
				// Validation errors take priority: if Result holds, say, two validation errors,
				// the getter returns their summary and any value set through the setter stays
				// hidden until the count drops to zero.
				if (Result != null && Result.ValidationErrors != null && Result.ValidationErrorsCount > 0)
					return RevenueServicesConnector.ValidationErrorSummary(Result.ValidationErrors.Cast<IError>());
				else
					return _errorMessage;
			}
			set { _errorMessage = value; }
		}
	}

	public class RosHandshakeInput
	{
		public string EmployerRegistrationNumber { get; set; }
		public string SoftwareVersion { get; set; }
		public string AgentTain { get; set; }
		public string CertificateThumbprint { get; set; }
	}
	public class RosHandshakeOutput
	{
		public bool Success { get; set; }
		public string ErrorMessage { get; set; }
		public int ErrorCode { get; set; }
	}

	public class InstallCertificateInput
	{
		public string FilePath { get; set; }
		public string Password { get; set; }
	}

	public class InstallCertificateOutput
	{
		public string Thumbprint { get; set; }
		public bool InvalidPassword { get; set; }
		public bool Expired { get; set; }
		/// <summary>
		/// Stays at DateTime.MinValue unless assigned, so read it together with Success.
		/// </summary>
		public DateTime Expires { get; set; }
		public bool Success { get; set; }
		public string ErrorMessage { get; set; }
	}

	public class CheckCertificateInput
	{
		public string Thumbprint { get; set; }
	}

	public class CheckCertificateOutput
	{
		public bool Exists { get; set; }
		public bool Expired { get; set; }
		public string Thumbprint { get; set; }
		public DateTime Expires { get; set; }
		public bool Success { get; set; }
		public string ErrorMessage { get; set; }
	}

    public class RosLogQueryInput
    {
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int PayPeriod { get; set; }
        public string SubmissionID { get; set; }
        public string PayrollRunReference { get; set; }
        public string Operation { get; set; }

    }

    public class RosLogQueryOutput
    {
        /// <summary>
        /// Null Results reads as 0, so callers can check the count without a null test.
        /// </summary>
        public int ResultCount => Results?.Count() ?? 0;
        public List<RosTransaction> Results { get; set; }
        /// <summary>
        /// Indexes the list directly, so a null list or an index outside 0 to ResultCount - 1
        /// throws.
        /// </summary>
        public RosTransaction GetResult(int index) => Results[index];
    }
}
