namespace Belvovan.IE.Workings
{
	/// <summary>
	/// The values are not consecutive. The first character of the name is used in subclass full
	/// names, so A_IsCommunityEmploymentParticipant shows as "A".
	/// </summary>
	public enum PrsiClass
	{
		A = 0,
		A_IsCommunityEmploymentParticipant = 2,
		B = 3,
		C = 4,
		D = 5,
		E = 6,
		H = 7,
		J = 8,
		K = 10,
		M = 11,
		S = 12,
		// Class A for a community employment participant, as payslips name it.
		AC = A_IsCommunityEmploymentParticipant
	}
}
