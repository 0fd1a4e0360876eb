/*
 * Serializable data for one level, made of a city number and its missions.
 */
using UnityEngine;







[System.Serializable] 

public class GameLevels {

	
	public float _cityNo;

	public Missions[] _missions;



}
