namespace Belvovan.Utilities.Licensing
{
	/// <summary>
	/// The outcome of a licence request, with the message to show when it failed.
	/// </summary>
	public class LicenceResult
	{
		public bool IsSuccess { get; private set; }

		public bool IsLicenceChanged { get; set; }

		public string ErrorMessage { get; set; }

		public string ErrorAdditionalInstructions { get; set; }

		public LicenceResult(bool isSuccess)
		{
			IsSuccess = isSuccess;
		}
	}
}
