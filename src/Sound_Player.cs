/*
 * Keeps the last woken instance globally and plays its click clip on request.
 */
using UnityEngine;

public class Sound_Player : MonoBehaviour
{
	public static Sound_Player Instance;

	public AudioClip click;

	void Awake( )
	{
		Instance = this;
	}

	public void Play_Sound( )
	{
		GetComponent<AudioSource>( ).PlayOneShot( click );
	}
}
