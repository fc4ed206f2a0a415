/// <summary>
/// A serializable record for one drink row, filled by GameContentManager from the drink table.
/// </summary>
[System.Serializable]
public class DrinkDataClass
{
    public int _stageId;
	public string _name;
    public string _type;
    public int _baseUpgradeCost;
    public int _baseFoodPrice;
    public string _desc;
    public int _unlockAt;
}
