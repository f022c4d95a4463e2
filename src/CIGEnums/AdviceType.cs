namespace CIGEnums
{
	public enum AdviceType : int 
	{
		// !Synchronized - Do not remove or reorder!
		GeneratePower = 0,
		/// <summary>
		/// Values follow GeneratePower = 0 in sequence, which is why reordering is forbidden.
		/// </summary>
		BuildDecorations,
		BuyLand,
		CreateJobs,
		BuildHouses,
		AttractPeople,
		ContinueBuilding
	}
}
