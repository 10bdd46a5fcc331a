/*
 * Drives the garage scene's VehicleSelection through xUnit tests. Each test opens the scene with
 * given PlayerPrefs entries, calls the handlers the buttons would call, and checks shown objects,
 * texts, materials, saved PlayerPrefs and console output. Helpers capture console writes, where ad
 * calls print "ad: <method>" and sound and scene-load lines arrive the same way. They also read
 * visibility and button state, pick upgrade-table cells, and invoke handlers by name through
 * reflection. Timed effects are checked by advancing time with Engine.Frame or GarageScene.Wait.
 * Parallel runs are off because Console.SetOut swaps a single process-wide writer.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Each test opens the example's garage scene anew, with cleared PlayerPrefs, and clicks through VehicleSelection.
public class GarageTests
{
	/// <summary>
	/// The current scene's VehicleSelection, replaced by each Open. Every helper reads it, so Open
	/// must run before any of them.
	/// </summary>
	VehicleSelection vs;

	/// <summary>
	/// Entries take the form "key=value", as in "car2=1", and are passed on to GarageScene.Open.
	/// </summary>
	void Open( params string[] prefs )
	{
		vs = GarageScene.Open( prefs );
	}

	/// <summary>
	/// Runs the action with Console output sent to a buffer and returns what was written, trimmed.
	/// A single line then compares without its newline, and silence gives "", as the Escape test
	/// expects.
	/// </summary>
	static string Output( Action action )
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter( );
		Console.SetOut( output );
		try
		{
			action( );
		}
		finally
		{
			// Restored in finally so that an exception inside the action does not leave later
			// output going to the buffer.
			Console.SetOut( console );
		}
		return output.ToString( ).Trim( );
	}

	/// <summary>
	/// Uses activeInHierarchy rather than activeSelf, so an object counts as shown only if it and
	/// all its parents are active.
	/// </summary>
	static bool Shown( Transform shown )
	{
		return shown.gameObject.activeInHierarchy;
	}

	static bool On( Transform button )
	{
		return button.GetComponent<Button>( ).interactable;
	}

	/// <summary>
	/// Reads a cell of the upgrade table. The first child of upgradePanal holds the rows, and each
	/// row has the level text in column 0 and the price text in column 1. Rows follow the Upgrades
	/// data: 0 engine, 1 nitro, 2 handling, 3 speed.
	/// </summary>
	Text Row( int row, int column )
	{
		return vs.upgradePanal.GetChild( 0 ).GetChild( row ).GetChild( column ).GetComponent<Text>( );
	}

	/// <summary>
	/// Finds a public method by name and invokes it with no arguments. The lambda reads vs when it
	/// runs, not when it is made. A misspelled name makes GetMethod return null, so the Invoke call
	/// throws.
	/// </summary>
	Action Click( string method )
	{
		return ( ) => typeof( VehicleSelection ).GetMethod( method ).Invoke( vs, null );
	}

	// Opening and browsing

	[Fact]
	public void OpeningShowsCarZeroOwnedTheMoneyAndTheSavedRimColourWithBannersHidden( )
	{
		// Open runs inside Output so that ad calls made while the scene starts are captured.
		// selectedDisk=3 is expected to restore a yellow rim reflection.
		string output = Output( ( ) => Open( "TotalEarning=7000", "selectedDisk=3" ) );
		Assert.True( Shown( vs.cars.GetChild( 0 ) ) );
		Assert.Equal( "Owned", vs.price.text );
		Assert.False( Shown( vs.lockImage ) );
		Assert.Equal( "$7000", vs.youHave.text );
		Assert.Equal( Color.yellow, vs.tireMat.GetColor( "_ReflectColor" ) );
		Assert.Contains( "ad: HideBannerBottomLeft", output );
		Assert.Contains( "ad: HideBannerTopRight", output );
	}

	[Fact]
	public void RightButtonShowsTheNextCarWithItsPriceAndLock( )
	{
		Open( );
		// The click sound must be the only console line written by rightButton.
		Assert.Equal( "sound: click", Output( vs.rightButton ) );
		Assert.True( Shown( vs.cars.GetChild( 1 ) ) );
		Assert.False( Shown( vs.cars.GetChild( 0 ) ) );
		Assert.Equal( "$5000", vs.price.text );
		Assert.True( Shown( vs.lockImage ) );
		Assert.True( On( vs.left ) );
	}

	[Fact]
	public void BrowsingStopsAtBothEnds( )
	{
		Open( );
		// childCount clicks is one more than needed to reach the last car, so the extra click must
		// change nothing.
		for( int i = 0; i < vs.cars.childCount; i++ )
		{
			vs.rightButton( );
		}
		Assert.True( Shown( vs.cars.GetChild( 7 ) ) );
		Assert.Equal( "$28000", vs.price.text );
		Assert.False( On( vs.right ) );
		for( int i = 0; i < vs.cars.childCount; i++ )
		{
			vs.LeftButton( );
		}
		Assert.True( Shown( vs.cars.GetChild( 0 ) ) );
		Assert.Equal( "Owned", vs.price.text );
		Assert.False( Shown( vs.lockImage ) );
		Assert.False( On( vs.left ) );
		Assert.True( On( vs.right ) );
	}

	[Fact]
	public void EachCarShowsItsOwnPurchaseAndUpgradeLevels( )
	{
		// Levels, prices and ownership are kept per car by the index at the end of each key. Car 1
		// picks up only LvlNitro1, while car 2's engine level 10 shows "Max" in its price cell.
		Open( "car2=1", "LvlEngine2=10", "LvlNitro2=3", "priceNitro2=4000", "LvlNitro1=5" );
		vs.rightButton( );
		Assert.Equal( "Lvl 5", Row( 1, 0 ).text );
		vs.rightButton( );
		Assert.Equal( "Owned", vs.price.text );
		Assert.False( Shown( vs.lockImage ) );
		Assert.False( vs.cars.GetChild( 2 ).GetComponent<CarSpecs>( ).buyButton.interactable );
		Assert.Equal( "Max", Row( 0, 1 ).text );
		Assert.Equal( "Lvl 3", Row( 1, 0 ).text );
		Assert.Equal( "$4000", Row( 1, 1 ).text );
	}

	// Panels

	[Fact]
	public void APanelButtonOpensItsPanelAndASecondClickTurnsItsGlowOff( )
	{
		Open( );
		// Each tuple pairs a handler with the panel and glow it should show. The second loop
		// relies on this order.
		var panels = new[]
		{
			( click: Click( "BodyColor" ), panel: vs.bodyColorPanal, glow: vs.bodyGlow ),
			( click: Click( "DiskColor" ), panel: vs.diskColorPanal, glow: vs.diskGlow ),
			( click: Click( "Upgrade" ), panel: vs.upgradePanal, glow: vs.upgradeGlow ),
			( click: Click( "Suspension" ), panel: vs.suspensionPanal, glow: vs.suspensionGlow ),
			( click: Click( "Tyretexture" ), panel: vs.tyretexPanal, glow: vs.tyretexGlow ),
			( click: Click( "Rimtexture" ), panel: vs.rimtexPanal, glow: vs.RimtexGlow ),
		};
		// On the first click, only this panel and its glow show and the browse arrows hide. A
		// second click logs "...specsBack", turns the glow off and brings the arrows back. The
		// panel itself is not checked after that.
		foreach( var opened in panels )
		{
			Assert.EndsWith( "panel specs", Output( opened.click ) );
			Assert.True( Shown( opened.panel ) );
			Assert.True( Shown( opened.glow ) );
			Assert.False( Shown( vs.left ) || Shown( vs.right ) );
			Assert.All( panels.Where( other => other.panel != opened.panel ), other => Assert.False( Shown( other.panel ) || Shown( other.glow ) ) );
			Assert.EndsWith( "panel specsBack", Output( opened.click ) );
			Assert.False( Shown( opened.glow ) );
			Assert.True( Shown( vs.left ) && Shown( vs.right ) );
		}
		// For each of the last three panels: open it, switch to body or disk colour, then click it
		// again. It must log "panel specs" and show, counting as a fresh open rather than a second
		// click.
		foreach( var reopened in panels.Skip( 3 ) )
		{
			foreach( var between in panels.Take( 2 ) )
			{
				reopened.click( );
				between.click( );
				Assert.EndsWith( "panel specs", Output( reopened.click ) );
				Assert.True( Shown( reopened.panel ) );
				// Closes it again so that the next round starts with nothing toggled.
				reopened.click( );
			}
		}
	}

	// Paint, tyres and rims

	[Fact]
	public void ChangeColorPaintsTheShownCarAndDefaultGivesItsOwnColour( )
	{
		Open( );
		vs.rightButton( );
		// Paint goes only to the shown car's material, bodyMat[1], and bodyMat[0] keeps its
		// default. "maroon" is expected to save 6; "default" restores the car's own colour and
		// saves 5.
		vs.ChangeColor( "maroon" );
		Assert.Equal( new Color32( 128, 0, 0, 255 ), vs.bodyMat[ 1 ].color );
		Assert.Equal( 6, PlayerPrefs.GetInt( "selectedColor" ) );
		Assert.Equal( default( Color ), vs.bodyMat[ 0 ].color );
		vs.ChangeColor( "default" );
		Assert.Equal( new Color32( 60, 0, 0, 255 ), vs.bodyMat[ 1 ].color );
		Assert.Equal( 5, PlayerPrefs.GetInt( "selectedColor" ) );
	}

	[Fact]
	public void ChangeColorDiskAndChangeRimPaintTheRimsAndSaveTheColour( )
	{
		Open( );
		vs.ChangeColorDisk( "orange" );
		Assert.Equal( new Color32( 161, 63, 0, 255 ), vs.tireMat.GetColor( "_ReflectColor" ) );
		Assert.Equal( 4, PlayerPrefs.GetInt( "selectedDisk" ) );
		// ChangeRim writes the same _ReflectColor and the same selectedDisk key as
		// ChangeColorDisk, leaving body paint alone.
		vs.ChangeRim( "second" );
		Assert.Equal( Color.blue, vs.tireMat.GetColor( "_ReflectColor" ) );
		Assert.Equal( 1, PlayerPrefs.GetInt( "selectedDisk" ) );
		Assert.Equal( default( Color ), vs.bodyMat[ 0 ].color );
	}

	[Fact]
	public void ChangecolortyreSetsTheTyreTextureAndSavesIt( )
	{
		Open( );
		// The name "three" selects list index 2, which is also the value saved in selectedtyre.
		vs.changecolortyre( "three" );
		Assert.Same( vs.tyretexlist[ 2 ], vs.tireTEx.mainTexture );
		Assert.Equal( 2, PlayerPrefs.GetInt( "selectedtyre" ) );
	}

	[Fact]
	public void ChangeRimTyreFitsTheChosenRimOnEveryWheelOfTheShownCar( )
	{
		Open( );
		vs.rightButton( );
		// Only the shown car changes: on each of its wheels exactly child 2 is active, while car
		// 0's first wheel keeps child 0 active.
		vs.changeRim_tyre( "three" );
		Assert.Equal( 2, PlayerPrefs.GetInt( "rim" ) );
		Assert.All( vs.My_cars[ 1 ].AllWeals, wheel =>
		{
			for( int rim = 0; rim < wheel.transform.childCount; rim++ )
			{
				Assert.Equal( rim == 2, wheel.transform.GetChild( rim ).gameObject.activeSelf );
			}
		} );
		Assert.True( vs.My_cars[ 0 ].AllWeals[ 0 ].transform.GetChild( 0 ).gameObject.activeSelf );
	}

	// Buying

	[Fact]
	public void BuyingChargesThePriceAndOwnsTheCar( )
	{
		// Paying 5000 for car 1 out of 6000 leaves 1000, which is both saved and shown as "$1000".
		Open( "TotalEarning=6000" );
		vs.rightButton( );
		vs.BuyDailog( );
		Assert.True( Shown( vs.buyDailog ) );
		// Every button in buyDisable is turned off while the dialog is open, and BuyYes must turn
		// them all back on.
		Assert.All( vs.buyDisable, button => Assert.False( On( button ) ) );
		vs.BuyYes( );
		Assert.Equal( 1000, PlayerPrefs.GetInt( "TotalEarning" ) );
		Assert.Equal( 1, PlayerPrefs.GetInt( "car1" ) );
		Assert.Equal( "Owned", vs.price.text );
		Assert.Equal( "$1000", vs.youHave.text );
		Assert.False( Shown( vs.buyDailog ) || Shown( vs.lockImage ) );
		Assert.All( vs.buyDisable, button => Assert.True( On( button ) ) );
	}

	[Fact]
	public void BuyingWithoutTheMoneyShowsTheNoMoneyDialogAndBuyNoClosesIt( )
	{
		// 7999 is not enough for car 2, so BuyDailog shows the no-money dialog instead of the buy
		// dialog.
		Open( "TotalEarning=7999" );
		vs.rightButton( );
		vs.rightButton( );
		vs.BuyDailog( );
		Assert.True( Shown( vs.noMoneyDailog ) );
		Assert.False( Shown( vs.buyDailog ) );
		vs.BuyNo( );
		Assert.False( Shown( vs.noMoneyDailog ) );
		Assert.All( vs.buyDisable, button => Assert.True( On( button ) ) );
		Assert.Equal( 7999, PlayerPrefs.GetInt( "TotalEarning" ) );
	}

	// Upgrades: the method, its PlayerPrefs' key and its row

	public static readonly TheoryData<string, string, int> Upgrades = new TheoryData<string, string, int>
	{
		{ "EngineUpgrade", "Engine", 0 },
		{ "NitroUpgrade", "Nitro", 1 },
		{ "HandlingUpgrade", "Handle", 2 },
		{ "SpeedUpgrade", "Speed", 3 },
	};

	/// <summary>
	/// Each Upgrades row runs both tests for one method. Keys are built like "priceEngine0" and
	/// "LvlEngine0", where the trailing 0 is the car index.
	/// </summary>
	[Theory]
	[MemberData( nameof( Upgrades ) )]
	public void AnUpgradeChargesItsPriceAndRaisesTheLevel( string method, string key, int row )
	{
		// With 5000 and a price of 1500, 3500 is left. The level goes from 3 to 4, and the next
		// price shown is $2500.
		Open( "TotalEarning=5000", "price" + key + "0=1500", "Lvl" + key + "0=3" );
		Assert.Equal( "sound: upgrade", Output( Click( method ) ) );
		Assert.Equal( 3500, PlayerPrefs.GetInt( "TotalEarning" ) );
		Assert.Equal( 4, PlayerPrefs.GetInt( "Lvl" + key + "0" ) );
		Assert.Equal( "Lvl 4", Row( row, 0 ).text );
		Assert.Equal( "$2500", Row( row, 1 ).text );
		Assert.Equal( "$3500", vs.youHave.text );
	}

	[Theory]
	[MemberData( nameof( Upgrades ) )]
	public void AnUpgradeIsRefusedWithoutTheMoneyAtLevelTenAndOnACarNotOwned( string method, string key, int row )
	{
		Open( "TotalEarning=1000", "price" + key + "0=1500", "Lvl" + key + "0=9" );
		// First refusal: 1000 is under the 1500 price.
		Assert.Equal( "sound: error", Output( Click( method ) ) );
		Assert.Equal( 9, PlayerPrefs.GetInt( "Lvl" + key + "0" ) );
		// Lowering the price to 1000 lets the 1000 in hand pay for level 9 to 10.
		PlayerPrefs.SetInt( "price" + key + "0", 1000 );
		Click( method )( );
		Assert.Equal( "Max", Row( row, 1 ).text );
		PlayerPrefs.SetInt( "TotalEarning", 5000 );
		// Second refusal: level 10 errors even with 5000 available.
		Assert.Equal( "sound: error", Output( Click( method ) ) );
		// Third refusal: car 1 is not owned in a fresh scene, so nothing is charged and its level
		// stays 0.
		vs.rightButton( );
		Assert.Equal( "sound: error", Output( Click( method ) ) );
		Assert.Equal( 5000, PlayerPrefs.GetInt( "TotalEarning" ) );
		Assert.Equal( 0, PlayerPrefs.GetInt( "Lvl" + key + "1" ) );
	}

	// Tuning

	[Fact]
	public void TuningScalesTheWheelsSetsTheCollidersAndIsSavedEachFrame( )
	{
		Open( );
		// Front scale 1.3 is expected to set the collider radius to 0.48 and save it under
		// F_Collider at once.
		vs.F_WheelScale.value = 1.3f;
		vs.Set_Front_tyres( );
		Assert.All( vs.My_cars[ 0 ].F_Wheels, wheel => Assert.Equal( 1.3f, wheel.transform.localScale.x ) );
		Assert.Equal( 0.48f, vs.My_cars[ 0 ].F_Colliders[ 0 ].radius );
		Assert.Equal( 0.48f, PlayerPrefs.GetFloat( "F_Collider" ) );
		vs.F_Chamber.value = 4;
		vs.Set_Front_Chamber( );
		Assert.Equal( 4, vs.My_cars[ 0 ].F_ChamberValue );
		// Chamber and size are saved only after a frame runs, not by the handlers themselves.
		Engine.Frame( GarageScene.FrameTime );
		Assert.Equal( 4, PlayerPrefs.GetFloat( "f_chamber" ) );
		Assert.Equal( 1.3f, PlayerPrefs.GetFloat( "f_size" ) );
		vs.R_Suspension.value = 0.8f;
		// SetMinimalValues resets the sliders, bringing wheel scale back to 1 and suspension to
		// 0.2. Customize is expected to do the same for front suspension.
		vs.SetMinimalValues( );
		Assert.Equal( 1, vs.F_WheelScale.value );
		Assert.Equal( 0.2f, vs.R_Suspension.value );
		vs.F_Suspension.value = 0.8f;
		vs.Customize( );
		Assert.Equal( 0.2f, vs.F_Suspension.value );
		vs.F_WheelScale.value = 1.3f;
		// A scale set on the slider stays in place after browsing to the next car.
		vs.rightButton( );
		Assert.Equal( 1.3f, vs.F_WheelScale.value );
	}

	[Theory]
	[InlineData( false, 1.1f, 0.3452798f )]
	[InlineData( false, 1.7f, 0.66f )]
	[InlineData( true, 1.3f, 0.48f )]
	[InlineData( true, 1.4f, 0.66f )]
	public void WheelSizeSetsTheShownCarsColliderByRange( bool rear, float scale, float radius )
	{
		Open( );
		vs.rightButton( );
		// The radius and its saved value are zeroed first, so the asserts prove the handler wrote
		// them. The expected radius depends on the scale's range and on front or rear: front 1.1
		// gives 0.3452798, front 1.7 gives 0.66, rear 1.3 gives 0.48, rear 1.4 gives 0.66. Car 0
		// keeps front scale 1.
		VehicleSelection.CarSettingother car = vs.My_cars[ 1 ];
		( rear ? car.R_Colliders : car.F_Colliders )[ 0 ].radius = 0;
		PlayerPrefs.SetFloat( rear ? "R_Collider" : "F_Collider", 0 );
		( rear ? vs.R_WheelScale : vs.F_WheelScale ).value = scale;
		Click( rear ? "Set_Rear_tyres" : "Set_Front_tyres" )( );
		Assert.Equal( scale, ( rear ? car.R_Wheels : car.F_Wheels )[ 1 ].transform.localScale.y );
		Assert.Equal( radius, ( rear ? car.R_Colliders : car.F_Colliders )[ 0 ].radius );
		Assert.Equal( radius, PlayerPrefs.GetFloat( rear ? "R_Collider" : "F_Collider" ) );
		Assert.Equal( 1, vs.My_cars[ 0 ].F_Wheels[ 0 ].transform.localScale.x );
	}

	// Driving off and leaving

	[Fact]
	public void G0OnAnOwnedCarSavesItAndLoadsTheRaceTwoSecondsLater( )
	{
		// car3=1 makes car 3 owned, three right clicks away.
		Open( "car3=1" );
		vs.rightButton( );
		vs.rightButton( );
		vs.rightButton( );
		Assert.Contains( "ad: ShowInterstitial", Output( vs.G0 ) );
		Assert.Equal( 3, PlayerPrefs.GetInt( "selectedcar" ) );
		Assert.Equal( 3, PlayerPrefs.GetInt( "Vehicle" ) );
		// The scene load fires between 1.9 and 2 seconds after G0, and the loading object is shown
		// by then.
		Assert.DoesNotContain( "load scene", Output( ( ) => GarageScene.Wait( 1.9f ) ) );
		Assert.Contains( "load scene: Race", Output( ( ) => GarageScene.Wait( 0.1f ) ) );
		Assert.True( Shown( vs.loading ) );
	}

	[Fact]
	public void G0OnACarNotOwnedOpensTheBuyOrTheNoMoneyDialog( )
	{
		// 5000 exactly buys car 1, so G0 opens the buy dialog there. Car 2 costs more, so G0 gives
		// the no-money dialog. Neither case loads a scene or changes selectedcar.
		Open( "TotalEarning=5000" );
		vs.rightButton( );
		vs.G0( );
		Assert.True( Shown( vs.buyDailog ) );
		vs.BuyNo( );
		vs.rightButton( );
		vs.G0( );
		Assert.True( Shown( vs.noMoneyDailog ) );
		Assert.DoesNotContain( "load scene", Output( ( ) => GarageScene.Wait( 3 ) ) );
		Assert.Equal( 0, PlayerPrefs.GetInt( "selectedcar" ) );
	}

	[Fact]
	public void BacktomainLoadsTheMainMenu( )
	{
		Open( );
		Assert.Contains( "load scene: mainmenu", Output( vs.backtomain ) );
	}

	[Fact]
	public void EscapeLoadsMainTwoSecondsLater( )
	{
		Open( );
		// Escape prints nothing in its own frame. "Main" loads after waiting 2 seconds, unlike
		// backtomain, which loads "mainmenu".
		Assert.Equal( "", Output( ( ) => Engine.Frame( GarageScene.FrameTime, KeyCode.Escape ) ) );
		Assert.Equal( "load scene: Main", Output( ( ) => GarageScene.Wait( 2 ) ) );
	}
}
