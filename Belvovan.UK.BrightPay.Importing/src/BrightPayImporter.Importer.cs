using System;
using System.Collections.Generic;
using System.ComponentModel;
using Belvovan.UK.BrightPay.Data.Importing;

namespace Belvovan.UK.BrightPay.Importing
{
	/// <summary>
	/// The IImporter face of the previous-year importer, as the other importers here have it: the
	/// host's delegates choose the files and the output folder, and the importer's events and
	/// progress are passed back through them.
	/// </summary>
	public partial class BrightPayImporter
	{
		public string ProductName => "BrightPay";
		public Func<string> GetOutputDirectoryPath { get; set; }
		public Func<ImporterInputRequest, string[]> GetInputFilePaths { get; set; }
		public Func<List<ImporterOption>, List<ImporterOption>> GetSelectedOptions { get; set; }
		public Func<bool> IsImportYearToDateAmounts { get; set; }
		public Action<ImporterProgress> OnProgress { get; set; }
		public Action<string> OnFileImported { get; set; }
		public Action OnCancelled { get; set; }
		public Action<string> OnFailed { get; set; }

		/// <summary>
		/// Created by name through Support.Importing; the output folder then comes from
		/// GetOutputDirectoryPath when Import runs.
		/// </summary>
		public BrightPayImporter() : this(null)
		{
		}

		public void Import()
		{
			if (GetInputFilePaths == null)
				throw new NullReferenceException("'GetInputFilePaths' function cannot be null.");

			var filePaths = GetInputFilePaths(new ImporterInputRequest
			{
				Instructions = "Select one or more BrightPay employer data files from the previous year",
				WindowsFileSelectionFilter = "BrightPay Data Files|*.bpuk*",
				IsMultipleFilesAccepted = true
			});

			if (filePaths == null || filePaths.Length == 0)
			{
				OnCancelled?.Invoke();
				return;
			}

			_importToPath = GetOutputDirectoryPath?.Invoke();

			PropertyChanged += (s, a) => OnProgress?.Invoke(new ImporterProgress
			{
				Value = (int)Progress,
				Message = Message,
				AdditionalInformation = AdditionalInformation
			});
			FileImported += (s, a) => OnFileImported?.Invoke(a.FilePath);
			Cancelled += (s, a) => OnCancelled?.Invoke();
			Failed += (s, a) => OnFailed?.Invoke(a.Error.Message);

			Import(filePaths);
		}

		void IImporter.Cancel()
		{
			Cancel();
		}

		private void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		private void OnPropertyChanging(string propertyName)
		{
			PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
		}
	}
}
