/// <summary>
/// Contract with one method that receives a string code.
/// </summary>
public interface ISocialBindings
{
	void SomethingCompletelyDifferent(string code);
}
