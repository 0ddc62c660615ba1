/// <summary>
/// Holds an item's name and the names of the tools it depends on; DepNames returns the stored array
/// itself.
/// </summary>
public class HintsInfo
{
	private string _initiatorName;
	private string[] _dependentNames;

	public HintsInfo(string initiatorName, string[] dependentNames)
	{
		_initiatorName = initiatorName;
		_dependentNames = dependentNames;
	}

	public string Name
	{
		get { return _initiatorName; }
	}

	public string[] DepNames
	{
		get { return _dependentNames; }
	}
}
