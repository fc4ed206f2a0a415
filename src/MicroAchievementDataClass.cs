/*
 * A record for one micro achievement row. Its id is the row's position in the loaded JSON array.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MicroAchievementDataClass
{
    public int _id;
	public string _name;
    public string _objective;
    public float _goal;
    public string _description;
    public float _buff;
    public MicroAchievementDataClass(int id)
    {
        _id = id;
    }
}
