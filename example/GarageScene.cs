/*
 * Builds the garage in code under one root that stays inactive while it is wired, then activates
 * the root so each script wakes with its fields already set, and runs one frame. VehicleSelection
 * and one CarSpecs per car receive the texts, buttons, sliders, panels, bars, wheels and materials
 * made here. Every element that can show something adds a named reader to Screen as it is made, so
 * callers can compare snapshots taken before and after an action. Wait lets time pass in frames of
 * FrameTime.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The garage scene as the editor's scene would hold it, built in code, and what of it is on the screen.
public static class GarageScene
{
	/// <summary>
	/// Length of every frame run here and in Program: 16 frames make one second, and the value is
	/// exact in binary, so Wait's running sum never drifts.
	/// </summary>
	public const float FrameTime = 0.0625f;
	/// <summary>
	/// One price per car, by index: the length fixes the number of cars (eight) and the sizes of
	/// bodyMat and My_cars; car 0 costs 0.
	/// </summary>
	public static readonly int[] Prices = { 0, 5000, 8000, 12000, 15000, 18000, 22000, 28000 };
	/// <summary>
	/// Ordered names with readers of what is shown; cleared and refilled only by Open, so the order
	/// stays fixed between calls of Open, which index-by-index comparison of snapshots relies on.
	/// </summary>
	public static readonly List<KeyValuePair<string, Func<string>>> Screen = new List<KeyValuePair<string, Func<string>>>( );

	// Sets the int PlayerPrefs given as KEY=N, builds the scene hidden, shows it whole and runs its first frame.
	public static VehicleSelection Open( params string[] prefs )
	{
		// Starts from an empty engine, no saved prefs and no readers, so a second Open sees
		// nothing left by the first.
		Engine.NewScene( );
		PlayerPrefs.DeleteAll( );
		Screen.Clear( );
		foreach( string pref in prefs )
		{
			// Each entry must read KEY=N with an integer N, e.g. "rim=3" stores 3 under "rim"; an
			// entry without '=' throws IndexOutOfRangeException and a non-integer N throws
			// FormatException.
			string[] pair = pref.Split( '=' );
			PlayerPrefs.SetInt( pair[ 0 ], int.Parse( pair[ 1 ] ) );
		}
		GameObject scene = new GameObject( "Garage" );
		// Kept inactive until every field is wired, so adding scripts below runs no Awake or
		// OnEnable against unset fields.
		scene.SetActive( false );
		Transform root = scene.transform;

		Make( "Ads", root ).AddComponent<ADManager>( );
		Sound_Player sound = Make( "Sound player", root ).AddComponent<Sound_Player>( );
		// Play_Sound looks its source up on its own object, so it must sit beside the
		// Sound_Player.
		sound.gameObject.AddComponent<AudioSource>( );
		sound.click = new AudioClip { name = "click" };

		VehicleSelection vs = Make( "Vehicle selection", root ).AddComponent<VehicleSelection>( );
		vs.gameObject.AddComponent<AudioSource>( );
		vs.upgrade = new AudioClip { name = "upgrade" };
		vs.error = new AudioClip { name = "error" };

		vs.youHave = MakeText( "You have", root );
		vs.price = MakeText( "Price", root );
		vs.lockImage = Shown( Make( "Lock", root ) ).transform;
		// The buy button is kept only as a local for the CarSpecs; the left arrow starts not
		// interactable, the right arrow interactable.
		Button buyButton = MakeButton( "Buy button", root, true );
		vs.left = MakeButton( "Left arrow", root, false ).transform;
		vs.right = MakeButton( "Right arrow", root, true ).transform;
		vs.buyDailog = Shown( Make( "Buy dialog", root, false ) ).transform;
		vs.noMoneyDailog = Shown( Make( "No money dialog", root, false ) ).transform;

		vs.bodyColorPanal = MakePanel( "Body colour", root, out vs.bodyGlow );
		vs.diskColorPanal = MakePanel( "Rim colour", root, out vs.diskGlow );
		vs.upgradePanal = MakePanel( "Upgrade", root, out vs.upgradeGlow );
		vs.suspensionPanal = MakePanel( "Suspension", root, out vs.suspensionGlow );
		vs.tyretexPanal = MakePanel( "Tyre", root, out vs.tyretexGlow );
		vs.rimtexPanal = MakePanel( "Rim", root, out vs.RimtexGlow );
		vs.buyDisable = new[] { "Body colour", "Rim colour", "Upgrade", "Suspension", "Tyre", "Rim", "Go", "Back" }
			.Select( name => MakeButton( name + " button", root, true ).transform ).ToArray( );
		Transform upgrades = Make( "Upgrades", vs.upgradePanal ).transform;
		foreach( string row in new[] { "Engine", "Nitro", "Handling", "Speed" } )
		{
			Transform line = Make( row, upgrades ).transform;
			MakeText( row + " level", line );
			MakeText( row + " upgrade price", line );
		}

		// Camber runs from -10 to 10, suspension from 0.2 to 1 and wheel size from 1 to 1.7;
		// values set outside are clamped.
		vs.F_Chamber = MakeSlider( "Front camber", root, -10, 10 );
		vs.R_Chamber = MakeSlider( "Rear camber", root, -10, 10 );
		vs.F_Suspension = MakeSlider( "Front suspension", root, 0.2f, 1 );
		vs.R_Suspension = MakeSlider( "Rear suspension", root, 0.2f, 1 );
		vs.F_WheelScale = MakeSlider( "Front wheel size", root, 1, 1.7f );
		vs.R_WheelScale = MakeSlider( "Rear wheel size", root, 1, 1.7f );
		// One set of bars is shared by all cars; each reader shows its bar's x scale.
		Transform top = MakeBar( "Top speed bar", root );
		Transform handle = MakeBar( "Handling bar", root );
		Transform accel = MakeBar( "Acceleration bar", root );

		vs.tireMat = new Material { name = "Rims" };
		vs.tireTEx = new Material { name = "Tyres" };
		vs.tyretexlist = new[] { "tyre 1", "tyre 2", "tyre 3", "tyre 4", "tyre 5", "default tyre" }.Select( name => new Texture { name = name } ).ToArray( );
		vs.tireTEx.mainTexture = vs.tyretexlist[ 5 ];
		// Until something sets _ReflectColor, the material gives the default color, shown as (0,
		// 0, 0).
		Watch( "Rim colour", ( ) => Format( vs.tireMat.GetColor( "_ReflectColor" ) ) );
		Watch( "Tyre texture", ( ) => vs.tireTEx.mainTexture.name );

		vs.cars = Make( "Cars", root ).transform;
		vs.bodyMat = new Material[ Prices.Length ];
		vs.My_cars = new VehicleSelection.CarSettingother[ Prices.Length ];
		for( int i = 0; i < Prices.Length; i++ )
		{
			// Only car 0 starts active; with the root still inactive, CarSpecs wakes only at the
			// end of Open, after its fields are set.
			GameObject car = Shown( Make( "Car " + i, vs.cars, i == 0 ) );
			CarSpecs specs = car.AddComponent<CarSpecs>( );
			// Stats grow with the index: car 3 gets top 0.64, handling 0.68 and acceleration 0.6;
			// car 7 reaches 0.96, 0.92 and 1.
			specs.topValue = 0.4f + 0.08f * i;
			specs.handleValue = 0.5f + 0.06f * i;
			specs.accelValue = 0.3f + 0.1f * i;
			specs.priceValue = Prices[ i ];
			specs.top = top;
			specs.handle = handle;
			specs.accel = accel;
			specs.price = vs.price;
			specs.lockImage = vs.lockImage;
			specs.buyButton = buyButton;
			specs.upgradePannal = upgrades;
			specs.vs = vs;

			Material body = vs.bodyMat[ i ] = new Material { name = car.name + " body" };
			Watch( body.name + " colour", ( ) => Format( body.color ) );
			VehicleSelection.CarSettingother setting = vs.My_cars[ i ] = new VehicleSelection.CarSettingother( );
			setting.F_Wheels = new[] { MakeWheel( car.name + " front left wheel", car.transform ), MakeWheel( car.name + " front right wheel", car.transform ) };
			setting.R_Wheels = new[] { MakeWheel( car.name + " rear left wheel", car.transform ), MakeWheel( car.name + " rear right wheel", car.transform ) };
			// Front pair first, then rear pair, which is the order the rims reader lists them in.
			setting.AllWeals = setting.F_Wheels.Concat( setting.R_Wheels ).ToArray( );
			setting.F_Colliders = new[] { Make( car.name + " front collider", car.transform ).AddComponent<CapsuleCollider>( ) };
			setting.R_Colliders = new[] { Make( car.name + " rear collider", car.transform ).AddComponent<CapsuleCollider>( ) };
			setting.F_Colliders[ 0 ].radius = setting.R_Colliders[ 0 ].radius = 0.3452798f;
			Watch( car.name + " rims", ( ) => string.Join( " ", setting.AllWeals.Select( Rims ) ) );
			Watch( car.name + " front", ( ) => Axle( setting.F_ChamberValue, setting.F_SuspensionValue, setting.F_Wheels, setting.F_Colliders[ 0 ] ) );
			Watch( car.name + " rear", ( ) => Axle( setting.R_ChamberValue, setting.R_SuspensionValue, setting.R_Wheels, setting.R_Colliders[ 0 ] ) );
		}

		// The Loading object is active itself but under a hidden screen, so its OnEnable, which
		// loads "Race", runs only once the screen is shown.
		vs.loadingg = Shown( Make( "Loading screen", root, false ) );
		Loading loading = Shown( Make( "Loading", vs.loadingg.transform ) ).AddComponent<Loading>( );
		loading.SceneName = "Race";
		vs.loading = loading.transform;

		// Wakes the scripts of active objects, Awake then OnEnable; objects inactive themselves,
		// and everything below them, stay asleep.
		scene.SetActive( true );
		Engine.Frame( FrameTime );
		return vs;
	}

	// Lets that much time pass, frame by frame.
	public static void Wait( float seconds )
	{
		// Runs frames until at least the given time has passed: Wait(1) runs 16 frames, Wait(0.1)
		// runs 2, Wait(0) or less none.
		for( float waited = 0; waited < seconds; waited += FrameTime )
		{
			Engine.Frame( FrameTime );
		}
	}

	/// <summary>
	/// The parent is set before SetActive, so a child made under an inactive parent stays asleep.
	/// </summary>
	static GameObject Make( string name, Transform parent, bool active = true )
	{
		GameObject made = new GameObject( name );
		made.transform.parent = parent;
		made.SetActive( active );
		return made;
	}

	static void Watch( string name, Func<string> value )
	{
		Screen.Add( new KeyValuePair<string, Func<string>>( name, value ) );
	}

	static GameObject Shown( GameObject shown )
	{
		Watch( shown.name, ( ) => shown.activeInHierarchy ? "shown" : "hidden" );
		return shown;
	}

	static Text MakeText( string name, Transform parent )
	{
		Text text = Make( name, parent ).AddComponent<Text>( );
		Watch( name, ( ) => text.text );
		return text;
	}

	static Button MakeButton( string name, Transform parent, bool interactable )
	{
		Button button = Make( name, parent ).AddComponent<Button>( );
		button.interactable = interactable;
		Watch( name, ( ) => ( button.gameObject.activeInHierarchy ? "shown, " : "hidden, " ) + ( button.interactable ? "on" : "off" ) );
		return button;
	}

	static Transform MakePanel( string name, Transform parent, out Transform glow )
	{
		glow = Shown( Make( name + " glow", parent, false ) ).transform;
		GameObject panel = Shown( Make( name + " panel", parent, false ) );
		panel.AddComponent<Animation>( );
		return panel.transform;
	}

	static Slider MakeSlider( string name, Transform parent, float min, float max )
	{
		Slider slider = Make( name, parent ).AddComponent<Slider>( );
		slider.minValue = min;
		slider.maxValue = max;
		Watch( name, ( ) => Format( slider.value ) );
		return slider;
	}

	static Transform MakeBar( string name, Transform parent )
	{
		Transform bar = Make( name, parent ).transform;
		Watch( name, ( ) => Format( bar.localScale.x ) );
		return bar;
	}

	static GameObject MakeWheel( string name, Transform car )
	{
		GameObject wheel = Make( name, car );
		wheel.AddComponent<Rim_selector>( );
		for( int rim = 0; rim < 9; rim++ )
		{
			Make( "rim " + rim, wheel.transform, rim == 0 );
		}
		return wheel;
	}

	static string Rims( GameObject wheel )
	{
		// Uses activeSelf, so a hidden car still reports its rims; e.g. "0", "2+5", or "none" when
		// no rim is active.
		IEnumerable<int> fitted = Enumerable.Range( 0, wheel.transform.childCount ).Where( rim => wheel.transform.GetChild( rim ).gameObject.activeSelf );
		return fitted.Any( ) ? string.Join( "+", fitted ) : "none";
	}

	static string Axle( float camber, float suspension, GameObject[] wheels, CapsuleCollider collider )
	{
		return "camber " + Format( camber ) + ", suspension " + Format( suspension ) + ", wheel scale "
			+ string.Join( "/", wheels.Select( wheel => Format( wheel.transform.localScale.x ) ) ) + ", collider " + Format( collider.radius );
	}

	static string Format( float value )
	{
		// At most three decimals and a '.' on any culture: 0.3452798 gives "0.345", 1.0 gives "1".
		return value.ToString( "0.###", CultureInfo.InvariantCulture );
	}

	static string Format( Color color )
	{
		// Channels are scaled to 0..255, ties rounded to even, alpha dropped: 0.5 gives 127.5,
		// shown as 128.
		return "(" + Math.Round( color.r * 255 ) + ", " + Math.Round( color.g * 255 ) + ", " + Math.Round( color.b * 255 ) + ")";
	}
}
