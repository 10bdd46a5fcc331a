/*
 * Loads the named scene whenever its object becomes active.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	public string SceneName;

	void OnEnable( )
	{
		Application.LoadLevel( SceneName );
	}
}
