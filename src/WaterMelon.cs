/*
 * Inspector slots for melon prefabs. WaterManager.randomWaterMelon spawns the plain names from the
 * left and the underscored names from the right.
 */
using UnityEngine;
[System.Serializable]
public class WaterMelon
{
	public GameObject go0;
	public GameObject go2;
	public GameObject go4;
	public GameObject go6;
	public GameObject go8;
	public GameObject go10;
	public GameObject go12;
	public GameObject go14;
	
	public GameObject go_0;
	public GameObject go_2;
	public GameObject go_4;
	public GameObject go_6;
	public GameObject go_8;
	public GameObject go_10;
	public GameObject go_12;
	public GameObject go_14;
}
