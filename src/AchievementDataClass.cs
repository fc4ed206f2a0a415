/*
 * Serializable record of one achievement, built from its id alone.
 */
using UnityEngine;

[System.Serializable]
public class AchievementDataClass 
{

	//id
	public int _id;

	//name
	public string _name;

	//Goal
	public float _goal;

	//Achieving
	public int _achieved;

	//Progress
	public float _progress;

	/// <summary>
	/// Name stays null and the numbers stay zero until assigned.
	/// </summary>
	public AchievementDataClass(int id)
	{
		_id = id;
	}
}
