namespace Belvovan.BrightPay.Cloud.Client.Async
{
	/// <summary>
	/// Event arguments for the <see cref="BrightPayCloudService.CheckedAvailability"/> event
	/// </summary>
	public class CheckedAvailabilityEventArgs : CloudClientEventArgs
	{
		/// <summary>
		/// Gets the number of BrightPay ASAP/Desktop instances that can be hosted simultaneously
		/// </summary>
		public int NumberOfSpaces { get; private set; }

		/// <summary>
		/// Gets the number of available BrightPay ASAP/Desktop instances available to host
		/// </summary>
		public int NumberOfAvailableSpaces { get; private set; }


		//===========================================
		//  CONSTRUCTOR
		//===========================================
		/// <summary>
		/// Initializes a new instance of the <see cref="CheckedAvailabilityEventArgs"/> class
		/// </summary>
		/// <param name="numberOfSpaces">The number of BrightPay ASAP / Desktop instances that the cloud service can host simultaneously</param>
		/// <param name="numberOfAvailableSpaces">The number of available BrightPay ASAP / Desktop instances that the cloud service can additionally host</param>
		/// <param name="identity">The user identity</param>
		public CheckedAvailabilityEventArgs(int numberOfSpaces, int numberOfAvailableSpaces, string identity)
			: base(identity)
		{
			// Neither count is checked, so available spaces may exceed total spaces or be
			// negative.
			NumberOfSpaces = numberOfSpaces;
			// With 10 spaces and 3 available, 7 instances are already hosted.
			NumberOfAvailableSpaces = numberOfAvailableSpaces;
		}
	}
}
