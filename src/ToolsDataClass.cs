/*
 * A record for one tool row. SetUp copies the ten per-level effect fields into a list so an effect
 * can be read by level number.
 */
using System.Collections.Generic;

[System.Serializable]
public class ToolsDataClass
{
    public int _stageId;
	public string _name;
    public string _type;
    public float _effectLevel_1;
    public float _effectLevel_2;
    public float _effectLevel_3;
    public float _effectLevel_4;
    public float _effectLevel_5;
    public float _effectLevel_6;
    public float _effectLevel_7;
    public float _effectLevel_8;
    public float _effectLevel_9;
    public float _effectLevel_10;
    public List<float> _effectLevels;
    public int _baseUpgradeCost;
    public string _desc;
    public string _symbol;
    /// <summary>
    /// The loader calls this after the fields are set. Calling it again replaces the list with a
    /// new one.
    /// </summary>
    public void SetUp()
    {
        _effectLevels = new List<float>();
        // Index 0 holds a zero so that _effectLevels[n] is the effect for level n, from 1 to 10.
        // This gives the list 11 entries.
        _effectLevels.Add(0);
        _effectLevels.Add(_effectLevel_1);
        _effectLevels.Add(_effectLevel_2);
        _effectLevels.Add(_effectLevel_3);
        _effectLevels.Add(_effectLevel_4);
        _effectLevels.Add(_effectLevel_5);
        _effectLevels.Add(_effectLevel_6);
        _effectLevels.Add(_effectLevel_7);
        _effectLevels.Add(_effectLevel_8);
        _effectLevels.Add(_effectLevel_9);
        _effectLevels.Add(_effectLevel_10);
    }
}
