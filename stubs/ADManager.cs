// Stand-in for the game's bridge to an ad SDK: ads are not shown here, each call prints "ad: <method>".
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ADManager : MonoBehaviour
{
	public static ADManager Instance;

	void Awake( )
	{
		Instance = this;
	}

	void Say( [CallerMemberName] string method = null )
	{
		Console.WriteLine( "ad: " + method );
	}

	public void HideBannerBottomLeft( ) { Say( ); }
	public void HideBannerBottomRight( ) { Say( ); }
	public void HideBannerTopLeft( ) { Say( ); }
	public void HideBannerTopRight( ) { Say( ); }
	public void ShowBannerTopLeft( ) { Say( ); }
	public void ShowBannerTopRight( ) { Say( ); }
	public void ShowInterstitial( ) { Say( ); }
	public void BackPress( ) { Say( ); }
}
