/*
 * Supported languages numbered implicitly from English at zero upward, so each entry's value
 * equals its position in the list.
 */
namespace CIGEnums
{
	public enum ELanguage: int
	{
		English = 0,
		German,
		French,
		Russian,
		Italian,
		Portugese,
		Spanish,
		Turkish,
		Dutch,
		Norwegian,
		Swedish,
		Danish,
		Japanese,
		Chinese_Simplified,
		Chinese_Traditional,
		Thai,
		Korean,
		Arabic,
		Farsi,
		Filipino,
		Indonesian,
		Malay, 					// same as indonesian      
		Polish,
		Vietnamese
	}
}
