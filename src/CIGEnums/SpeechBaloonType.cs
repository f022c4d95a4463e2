namespace CIGEnums
{
	// !Synchronized
	public enum SpeechBaloonType : int 
	{
		// Game play
		Gift = 0,
		/// <summary>
		/// Marked synchronized. Every group follows Gift = 0 in sequence, so new balloons belong at
		/// the end.
		/// </summary>
		Smile,
		Walk,
		Boat,
		Car,
		Upgrade,
		Community,
		Residential,
		Unemployed,
		
		FiredepartmentWanted,
		HospitalWanted,
		PoliceWanted,
		Education,
		
		// Challenge balloons
		Cash,
		XP,
		
		// Offerwall tutorial balloons
		Offerwall,
		OfferwallSale,
		
		// Store special offered balloons
		GoldSale,
		CashSale,
		ExpansionsSale,
		
		// Key chest balloons
		KeySmall,
		KeyMedium,
		KeyLarge,
	}
}
