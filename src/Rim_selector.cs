/*
 * Shows only the child whose index equals the saved "rim" preference.
 */
using UnityEngine;

public class Rim_selector : MonoBehaviour
{
	public void updaterims( )
	{
		for( int i = 0; i < transform.childCount; i++ )
		{
			transform.GetChild( i ).gameObject.SetActive( i == PlayerPrefs.GetInt( "rim" ) );
		}
	}
}
