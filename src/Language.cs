/// <summary>
/// A language by its name in the localization file's header ("English", "Deutsch").
/// </summary>
public class Language {

	public string Name { get; private set; }

	public Language(string name) {
		Name = name;
	}
}
