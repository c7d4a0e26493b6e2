namespace Belvovan.Utilities.WebServiceConsumer
{
	/// <summary>
	/// The state of a request's exchange with its service. The numbers are those of the data
	/// layer's JournalApiRequestStatus (4 is unused).
	/// </summary>
	public enum ApiRequestStatus
	{
		Idle = 0,
		Sending = 1,
		Failure = 2,
		Unauthorised = 3,
		Rejected = 5,
		Accepted = 6
	}

	/// <summary>
	/// The form of a response's content.
	/// </summary>
	public enum ContentType
	{
		Xml,
		Json
	}
}
