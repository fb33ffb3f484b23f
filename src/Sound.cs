/*
 * Serializable group of one music AudioSource and several clips; GameStartManager and WaterManager
 * each hold their own inspector-set copy.
 */
using UnityEngine;
[System.Serializable]
public class Sound
{
	#region Data members.
	public AudioSource BackgroundMusicPlayer;

	public AudioClip backGroundHomeMusic;
	public AudioClip backGroundPlayMusic;
	
	public AudioClip hit;
	public AudioClip hit2;	
	public AudioClip gameOver;
	public AudioClip winner;
	public AudioClip clickSound;
	
	#endregion
}
