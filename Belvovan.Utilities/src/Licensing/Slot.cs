using System;

namespace Belvovan.Utilities.Licensing
{
	/// <summary>
	/// One item a licence with a limited number of items has been used for.
	/// </summary>
	public class Slot
	{
		public string Identifier { get; set; }

		public string Description { get; set; }

		public DateTime DateAdded { get; set; }

		public Slot(string identifier, string description, DateTime dateAdded)
		{
			Identifier = identifier;
			Description = description;
			DateAdded = dateAdded;
		}
	}
}
