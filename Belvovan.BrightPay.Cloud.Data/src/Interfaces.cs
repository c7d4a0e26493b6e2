/*
 * Declares the contracts for the cloud data layer, with no implementation. A context is tied to a
 * file path and a year ending and exposes one employer and its employees. It can be saved,
 * reverted or snapshotted, and reports document availability by date. Days and employers raise
 * property change events before and after edits, and an employer processes pad requests against a
 * context passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Data {
	public interface IContext {
		string FilePath { get; }
		int YearEnding { get; }
		IEmployer Employer { get; }
		IEnumerable<IEmployee> Employees { get; }
		bool IsSaveable();
		void Save();
		void Revert();
		string CreateSnapshot(string path);
		/// <summary>
		/// These five methods share one shape: each takes a threshold date and returns string lists
		/// keyed by date.
		/// </summary>
		Dictionary<DateTime, List<string>> GetPayslipAvailability(DateTime availabilityThreshold);
		Dictionary<DateTime, List<string>> GetAeEnrolledLetterAvailability(DateTime availabilityThreshold);
		Dictionary<DateTime, List<string>> GetAePostPonedLetterAvailability(DateTime availabilityThreshold);
		Dictionary<DateTime, List<string>> GetAeAlreadyEnrolledLetterAvailability(DateTime availabilityThreshold);
		Dictionary<DateTime, List<string>> GetAeOptInJoinLetterAvailability(DateTime availabilityThreshold);
	}
	
	public interface IDay : INotifyPropertyChanging, INotifyPropertyChanged {
		bool IsUnpaidLeave { get; set; }
		bool IsHolidayLeave { get; set; }
		bool IsSick { get; set; }
		decimal NumberOfDays { get; set; }
		string Notes { get; set; }
	}
	
	public interface IEmployer : INotifyPropertyChanging, INotifyPropertyChanged {
		string Guid { get; }
		string Name { get; }
		string CloudId { get; set; }
		/// <summary>
		/// Settable, so implementers must persist whatever value callers assign.
		/// </summary>
		Int64 CloudRequestSequence { get; set; }
		CloudDocumentAvailability CloudPayslipAvailability { get; set; }
		int CloudPayslipAvailabilityDay { get; set; }
		String CloudPayslipAvailabilityTime { get; set; }
		string FinalisedTo { get; }
		/// <summary>
		/// The context is passed in rather than held, so the employer keeps no reference to it.
		/// </summary>
		void ProcessPadRequest(IContext context, ClientPadRequestModel padRequest);
	}
}
