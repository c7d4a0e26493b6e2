namespace Belvovan.Utilities
{
	/// <summary>
	/// What a long operation is doing now and how far it has got, from 0 to 100. An empty message
	/// means nothing is under way.
	/// </summary>
	public class OperationActivity
	{
		public string Message { get; private set; }

		public int ProgressPercent { get; private set; }

		public OperationActivity(string message, int progressPercent)
		{
			Message = message;
			ProgressPercent = progressPercent;
		}
	}
}
