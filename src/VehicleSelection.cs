/*
 * Runs a vehicle garage screen where the player steps through car models, customises them, buys
 * them and upgrades them, with all state saved in PlayerPrefs. The arrow buttons change
 * selectedCar by activating one child of cars at a time, and that index picks the body material,
 * the per-car wheel settings in My_cars and the "car{n}", "Lvl…{n}" and "price…{n}" pref keys. Six
 * panel toggles open one customisation panel at a time and hide the arrows while a panel is open.
 * Colour, rim and tyre pickers change shared materials and store their choice. Sliders feed wheel
 * scale, camber and suspension into both the pref keys and the selected car's settings, and G0,
 * BuyDailog, BuyYes and BuyNo handle starting the level or buying a locked car.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour 
{
	/// <summary>
	/// Camber, suspension and wheel-scale sliders for the front and rear axles; Update copies all
	/// six values into PlayerPrefs every frame, and the Set_* methods copy them into
	/// My_cars[selectedCar].
	/// </summary>
	public Slider		F_Chamber;
	public Slider		F_Suspension;
	public Slider		F_WheelScale;
	public Slider		R_Chamber;
	public Slider		R_Suspension;
	public Slider		R_WheelScale;
	/// <summary>
	/// Customisation panels toggled by BodyColor, DiskColor, Upgrade, Suspension, Tyretexture and
	/// Rimtexture; each is expected to carry an Animation with "specs" and "specsBack" clips.
	/// </summary>
	public Transform	bodyColorPanal;
	public Transform	diskColorPanal;
	public Transform	upgradePanal;
	public Transform	suspensionPanal;
	public Transform	tyretexPanal;
	public Transform	rimtexPanal;
	/// <summary>
	/// Shows the current "TotalEarning" balance as "$" followed by the number, and is refreshed
	/// after every purchase or upgrade.
	/// </summary>
	public Text			youHave;
	public Text			price;
	/// <summary>
	/// Arrow buttons for moving through the cars; they are hidden while a panel is open and their
	/// Button.interactable is switched off at the first and last car.
	/// </summary>
	public Transform	left;
	public Transform	right;
	/// <summary>
	/// Parent whose children are the selectable car models; the index of the one active child is
	/// the value held in selectedCar.
	/// </summary>
	public Transform	cars;
	public Transform	Upgradecars;
	/// <summary>
	/// Body materials indexed by selectedCar, so it needs one entry per car that ChangeColor can
	/// reach.
	/// </summary>
	public Material[]	bodyMat;
	public GameObject[]	rimbody;
	/// <summary>
	/// Single material whose "_ReflectColor" holds the rim colour; the change shows on every
	/// renderer that uses this material, whichever car is selected.
	/// </summary>
	public Material		tireMat;
	public Material		tireTEx;
	/// <summary>
	/// Tyre textures picked by changecolortyre; the "default" choice reads index 5, so at least six
	/// entries are needed.
	/// </summary>
	public Texture[]	tyretexlist;
	public GameObject[]	Rimlist;
	/// <summary>
	/// Clips played through this GameObject's AudioSource for a successful upgrade and for a
	/// refused one.
	/// </summary>
	public AudioClip	upgrade;
	public AudioClip	error;
	/// <summary>
	/// Confirmation dialog for an affordable purchase, and the dialog shown when the purchase test
	/// fails.
	/// </summary>
	public Transform	buyDailog;
	public Transform	noMoneyDailog;
	/// <summary>
	/// Buttons made non-interactable while a buy dialog is up and made interactable again by BuyYes
	/// or BuyNo.
	/// </summary>
	public Transform[]	buyDisable;
	public Transform	lockImage;
	public Transform	loading;
	/// <summary>
	/// Highlight objects, one per panel, that show which panel is currently open.
	/// </summary>
	public Transform	diskGlow;
	public Transform	upgradeGlow;
	public Transform	bodyGlow;
	public Transform	suspensionGlow;
	public Transform	RimtexGlow;
	public Transform	tyretexGlow ;

	/// <summary>
	/// Open state of each panel: true means closed, so the next press of that button opens it.
	/// Opening one panel sets the other five flags back to true so their next press opens rather
	/// than closes.
	/// </summary>
	private bool		bodyFlag			= true;
	private bool		diskFlag			= true;
	private bool		upgradeFlag			= true;
	private bool		suspensionFlag		= true;
	private bool		tyretexFlag 		= true;
	private bool		rimtexFlag			= true;

	/// <summary>
	/// Index of the car on show; it starts at 0 and is changed only by rightButton and LeftButton.
	/// </summary>
	private int			selectedCar;
	/// <summary>
	/// Object activated two seconds after G0 and at once by backtomain.
	/// </summary>
	public GameObject loadingg;
	/// <summary>
	/// Per-car wheel, collider and tuning data indexed by selectedCar.
	/// </summary>
	public CarSettingother[] My_cars;
	public Transform[] Cars;


	/// <summary>
	/// Hides the bottom banners every time this object is enabled, not only on first start.
	/// </summary>
	void OnEnable()
	{
		if( ADManager.Instance )
		{
			ADManager.Instance.HideBannerBottomLeft( );
			ADManager.Instance.HideBannerBottomRight( );
		}
	}

	/// <summary>
	/// Restores saved state on entering the screen and starts the repeating banner hide. It runs
	/// before the first Update, so the camber and suspension sliders are loaded from prefs before
	/// Update begins writing them back.
	/// </summary>
	void Start()
	{
		// Marks car 0 as owned on every start, so the first car can always be driven and never
		// reaches the buy path.
		PlayerPrefs.SetInt( "car0", 1 );

		// Resets both saved collider radii to the smallest band used by F_SetColliders and
		// R_SetColliders, even if larger wheels were saved before.
		PlayerPrefs.SetFloat( "R_Collider", 0.3452798f );
		PlayerPrefs.SetFloat( "F_Collider", 0.3452798f );
		// Shows the saved balance; a missing key reads as 0, giving "$0".
		youHave.text = "$" + PlayerPrefs.GetInt( "TotalEarning" );
		// Re-applies the saved rim colour using the same 0 to 5 mapping as ChangeRim and
		// ChangeColorDisk; any other stored value leaves the material as it is.
		if( PlayerPrefs.GetInt( "selectedDisk" ) == 0 )
		{
			tireMat.SetColor( "_ReflectColor", Color.red );
		}
		else if( PlayerPrefs.GetInt( "selectedDisk" ) == 1 )
		{
			tireMat.SetColor( "_ReflectColor", Color.blue );
		}
		else if( PlayerPrefs.GetInt( "selectedDisk" ) == 2 )
		{
			tireMat.SetColor( "_ReflectColor", Color.green );
		}
		else if( PlayerPrefs.GetInt( "selectedDisk" ) == 3 )
		{
			tireMat.SetColor( "_ReflectColor", Color.yellow );
		}
		else if( PlayerPrefs.GetInt( "selectedDisk" ) == 4 )
		{
			tireMat.SetColor( "_ReflectColor", new Color32( 161, 63, 0, 255 ) );
		}
		else if( PlayerPrefs.GetInt( "selectedDisk" ) == 5 )
		{
			tireMat.SetColor( "_ReflectColor", new Color32( 0, 0, 0, 255 ) );
		}
		
		// Only camber and suspension are restored here; the wheel-scale sliders keep their scene
		// values.
		F_Chamber.value = PlayerPrefs.GetFloat( "f_chamber" );
		R_Chamber.value = PlayerPrefs.GetFloat( "r_chamber" );
		F_Suspension.value = PlayerPrefs.GetFloat( "f_suspention" );
		R_Suspension.value = PlayerPrefs.GetFloat( "r_suspention" );

		if( ADManager.Instance )
		{
			ADManager.Instance.HideBannerBottomLeft( );
			ADManager.Instance.HideBannerBottomRight( );
			ADManager.Instance.HideBannerTopLeft( );
			ADManager.Instance.HideBannerTopRight( );
		}
		// Calls hideads after 3 seconds and then every 10 seconds while this behaviour stays
		// enabled.
		InvokeRepeating( "hideads", 3, 10 );
	}

	/// <summary>
	/// Repeated target of InvokeRepeating; it hides only the two bottom banners, and the ADManager
	/// check skips it when no instance exists.
	/// </summary>
	void hideads( )
	{
		if( ADManager.Instance )
		{
			ADManager.Instance.HideBannerBottomLeft( );
			ADManager.Instance.HideBannerBottomRight( );
		}
	}

	/// <summary>
	/// Saves all six slider values on every frame, so the prefs always match the sliders even when
	/// no slider callback is wired.
	/// </summary>
	void Update()
	{
		PlayerPrefs.SetFloat( "f_chamber", F_Chamber.value );
		PlayerPrefs.SetFloat( "r_chamber", R_Chamber.value );
		PlayerPrefs.SetFloat( "f_suspention", F_Suspension.value );
		PlayerPrefs.SetFloat( "r_suspention", R_Suspension.value );
		PlayerPrefs.SetFloat( "f_size", F_WheelScale.value );
		PlayerPrefs.SetFloat( "r_size", R_WheelScale.value );

		// GetKey is true on each frame the key is held, so each such frame shows the loading
		// object and starts another LoadMain coroutine, which loads "Main" after two seconds.
		if( Input.GetKey( KeyCode.Escape ) )
		{
			loading.gameObject.SetActive( true );
			StartCoroutine( LoadMain( ) );
		}
	}

	/// <summary>
	/// Toggles the body colour panel. It first switches off the other glows, resets the other
	/// flags, hides the arrows and deactivates the other five panels, then opens or closes this
	/// panel depending on bodyFlag.
	/// </summary>
	public void BodyColor( )
	{
		diskGlow.gameObject.SetActive(false);
		upgradeGlow.gameObject.SetActive(false);
		suspensionGlow.gameObject.SetActive(false);
		tyretexGlow.gameObject.SetActive(false);
		RimtexGlow.gameObject.SetActive(false);

		// Resetting the other flags keeps their next press an open, since their panels were just
		// deactivated.
		diskFlag 		= true;
		upgradeFlag		= true;
		rimtexFlag		= true;
		tyretexFlag		= true;
		suspensionFlag	= true;
					// The arrows stay hidden while the panel is open and come back only in the
					// closing branch below.
					left.gameObject.SetActive( false );
					right.gameObject.SetActive( false );
					diskColorPanal.gameObject.SetActive( false );
					upgradePanal.gameObject.SetActive( false );
					suspensionPanal.gameObject.SetActive( false );
					tyretexPanal.gameObject.SetActive( false );
					rimtexPanal.gameObject.SetActive( false );
		// Opening activates the panel and plays "specs". Closing plays "specsBack" but leaves the
		// panel active.
		if( bodyFlag )
		{
			bodyFlag = false;
			bodyColorPanal.gameObject.SetActive( true );
			bodyGlow.gameObject.SetActive( true );
			bodyColorPanal.GetComponent<Animation>( ).Play( "specs" );

		}
		else
		{
			// Closing branch: the flag goes back to true and the arrows are shown again.
			bodyFlag = true;
			bodyGlow.gameObject.SetActive( false );
			bodyColorPanal.GetComponent<Animation>( ).Play( "specsBack" );
			left.gameObject.SetActive( true );
			right.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Same toggle pattern as BodyColor for the disk colour panel, keyed on diskFlag.
	/// </summary>
	public void DiskColor( )
	{
		bodyGlow.gameObject.SetActive(false);
		upgradeGlow.gameObject.SetActive(false);
		suspensionGlow.gameObject.SetActive(false);
		tyretexGlow.gameObject.SetActive(false);
		RimtexGlow.gameObject.SetActive(false);
		
		bodyFlag 		= true;
		upgradeFlag		= true;
		rimtexFlag		= true;
		tyretexFlag		= true;
		suspensionFlag	= true;
					left.gameObject.SetActive( false );
					right.gameObject.SetActive( false );

					bodyColorPanal.gameObject.SetActive( false );
					upgradePanal.gameObject.SetActive( false );
					suspensionPanal.gameObject.SetActive( false );
					tyretexPanal.gameObject.SetActive( false );
					rimtexPanal.gameObject.SetActive( false );
		if( diskFlag )
		{
			diskFlag = false;
			diskGlow.gameObject.SetActive( true );
			diskColorPanal.gameObject.SetActive( true );
			diskColorPanal.GetComponent<Animation>( ).Play( "specs" );


		}
		else
		{
			diskFlag = true;
			diskGlow.gameObject.SetActive( false );
			diskColorPanal.GetComponent<Animation>( ).Play( "specsBack" );
			left.gameObject.SetActive( true );
			right.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Same toggle pattern for the upgrade panel, whose child layout the four upgrade methods write
	/// their labels into.
	/// </summary>
	public void Upgrade( )
	{
		diskGlow.gameObject.SetActive(false);
		bodyGlow.gameObject.SetActive(false);
		suspensionGlow.gameObject.SetActive(false);
		tyretexGlow.gameObject.SetActive(false);
		RimtexGlow.gameObject.SetActive(false);

		bodyFlag 		= true;
		diskFlag 		= true;
		rimtexFlag		= true;
		tyretexFlag		= true;
		suspensionFlag	= true;
					left.gameObject.SetActive( false );
					right.gameObject.SetActive( false );
					bodyColorPanal.gameObject.SetActive( false );
					diskColorPanal.gameObject.SetActive( false );
					suspensionPanal.gameObject.SetActive( false );
					tyretexPanal.gameObject.SetActive( false );
					rimtexPanal.gameObject.SetActive( false );

		if( upgradeFlag )
		{
			upgradeFlag = false;
			upgradePanal.gameObject.SetActive( true );
			upgradeGlow.gameObject.SetActive( true );
			upgradePanal.GetComponent<Animation>( ).Play( "specs" );


		}
		else
		{
			upgradeFlag = true;
			upgradeGlow.gameObject.SetActive( false );
			upgradePanal.GetComponent<Animation>( ).Play( "specsBack" );
			left.gameObject.SetActive( true );
			right.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Same toggle pattern for the suspension panel, keyed on suspensionFlag.
	/// </summary>
	public void Suspension( )
	{
		diskGlow.gameObject.SetActive(false);
		bodyGlow.gameObject.SetActive(false);
		upgradeGlow.gameObject.SetActive(false);
		tyretexGlow.gameObject.SetActive(false);
		RimtexGlow.gameObject.SetActive(false);

		bodyFlag 		= true;
		diskFlag 		= true;
		rimtexFlag		= true;
		tyretexFlag		= true;
		upgradeFlag		= true;
					left.gameObject.SetActive( false );
					right.gameObject.SetActive( false );
					bodyColorPanal.gameObject.SetActive( false );
					diskColorPanal.gameObject.SetActive( false );
					upgradePanal.gameObject.SetActive( false );
					tyretexPanal.gameObject.SetActive( false );
					rimtexPanal.gameObject.SetActive( false );

		if( suspensionFlag )
		{
			suspensionFlag = false;
			suspensionPanal.gameObject.SetActive( true );
			suspensionGlow.gameObject.SetActive( true );
			suspensionPanal.GetComponent<Animation>( ).Play( "specs" );
		}
		else
		{
			suspensionFlag = true;
			suspensionGlow.gameObject.SetActive( false );
			suspensionPanal.GetComponent<Animation>( ).Play( "specsBack" );
			left.gameObject.SetActive( true );
			right.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Same toggle pattern for the tyre texture panel, keyed on tyretexFlag.
	/// </summary>
	public void Tyretexture( )
	{
		diskGlow.gameObject.SetActive(false);
		bodyGlow.gameObject.SetActive(false);
		upgradeGlow.gameObject.SetActive(false);
		RimtexGlow.gameObject.SetActive(false);
		suspensionGlow.gameObject.SetActive(false);

		bodyFlag 		= true;
		diskFlag 		= true;
		upgradeFlag		= true;
		rimtexFlag		= true;
		suspensionFlag	= true;
					left.gameObject.SetActive( false );
					right.gameObject.SetActive( false );
					bodyColorPanal.gameObject.SetActive( false );
					diskColorPanal.gameObject.SetActive( false );
					rimtexPanal.gameObject.SetActive( false );
					upgradePanal.gameObject.SetActive( false );
					suspensionPanal.gameObject.SetActive( false );

		if( tyretexFlag )
		{
			tyretexFlag = false;
			tyretexPanal.gameObject.SetActive( true );
								tyretexGlow.gameObject.SetActive(true);
			tyretexPanal.GetComponent<Animation>( ).Play( "specs" );
		}
		else
		{
			tyretexFlag = true;
			tyretexGlow.gameObject.SetActive(false);
			tyretexPanal.GetComponent<Animation>( ).Play( "specsBack" );
			left.gameObject.SetActive( true );
			right.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Same toggle pattern for the rim texture panel, keyed on rimtexFlag; its list of panels to
	/// deactivate covers body, disk, upgrade and tyre texture.
	/// </summary>
	public void Rimtexture( )
	{
		diskGlow.gameObject.SetActive(false);
		bodyGlow.gameObject.SetActive(false);
		upgradeGlow.gameObject.SetActive(false);
		tyretexGlow.gameObject.SetActive(false);
		suspensionGlow.gameObject.SetActive(false);
		
		bodyFlag 		= true;
		diskFlag 		= true;
		upgradeFlag		= true;
		suspensionFlag	= true;
		tyretexFlag		= true;
					left.gameObject.SetActive( false );
					right.gameObject.SetActive( false );
					bodyColorPanal.gameObject.SetActive( false );
					diskColorPanal.gameObject.SetActive( false );
					upgradePanal.gameObject.SetActive( false );
					tyretexPanal.gameObject.SetActive( false );
		if( rimtexFlag )
		{
			rimtexFlag = false;
			rimtexPanal.gameObject.SetActive( true );
								   RimtexGlow.gameObject.SetActive(true);
			rimtexPanal.GetComponent<Animation>( ).Play( "specs" );
		}
		else
		{
			rimtexFlag = true;
								   RimtexGlow.gameObject.SetActive(false);
			rimtexPanal.GetComponent<Animation>( ).Play( "specsBack" );
			left.gameObject.SetActive( true );
			right.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Advances to the next car: deactivates the active child of cars, activates the next one and
	/// records its index. The right arrow is locked once index 7 is reached, and the left arrow is
	/// always unlocked.
	/// </summary>
	public void rightButton( )
	{
		// When child 7 is already active the press does nothing except play the click sound.
		if( cars.GetChild( 7 ).gameObject.activeInHierarchy )
		{
		}
		else
		{	
			left.GetComponent<Button>( ).interactable = true;
			// Finds the first active child; with car 3 active this deactivates 3, activates 4 and
			// sets selectedCar to 4. If no child is active nothing changes.
			for( int i = 0; i < cars.childCount; i++ )
			{
				if( cars.GetChild(i).gameObject.activeInHierarchy )
				{
					cars.GetChild(i).gameObject.SetActive(false);
					// The break is needed: without it the loop would meet the newly activated
					// child on the next pass and keep advancing.
					cars.GetChild(i + 1).gameObject.SetActive(true);
					selectedCar = i+1;
					if( selectedCar == 7 )
					{
						right.GetComponent<Button>( ).interactable = false;
					}
					break;
				}
			}
		}
		if( Sound_Player.Instance )
		{
			Sound_Player.Instance.Play_Sound( );
		}
	}
	/// <summary>
	/// Steps back one car; it mirrors rightButton, locking the left arrow at index 0 and always
	/// unlocking the right one.
	/// </summary>
	public void LeftButton( )
	{
		// When child 0 is active the press only plays the sound, so the i - 1 below is never
		// reached with i equal to 0.
		if( cars.GetChild(0).gameObject.activeInHierarchy )
		{
		}
		else
		{
			right.GetComponent<Button>( ).interactable = true;
			for( int i = 0; i < cars.childCount; i++ )
			{
				if( cars.GetChild( i ).gameObject.activeInHierarchy )
				{
					cars.GetChild( i ).gameObject.SetActive( false );
					// With car 4 active this activates car 3 and sets selectedCar to 3, then
					// breaks out of the loop.
					cars.GetChild( i - 1 ).gameObject.SetActive( true );
					selectedCar = i - 1;
					if( selectedCar == 0 )
					{
						left.GetComponent<Button>( ).interactable = false;
					}
					break;
				}
			}
		}
		if( Sound_Player.Instance )
		{
			Sound_Player.Instance.Play_Sound( );
		}
	}

	/// <summary>
	/// Recolours the selected car's body material from a colour name and stores an index under
	/// "selectedColor". An unknown name changes nothing.
	/// </summary>
	public void ChangeColor( string color )
	{
		if( color == "red" )
		{
			bodyMat[ selectedCar ].color = Color.red;
			PlayerPrefs.SetInt( "selectedColor", 0 );
		}
		else if( color == "blue" )
		{
			bodyMat[ selectedCar ].color = Color.blue;
			PlayerPrefs.SetInt( "selectedColor", 1 );
		}
		else if( color == "green" )
		{
			bodyMat[ selectedCar ].color = Color.green;
			PlayerPrefs.SetInt( "selectedColor", 2 );
		}
		else if( color == "yellow" )
		{
			bodyMat[ selectedCar ].color = Color.yellow;
			PlayerPrefs.SetInt( "selectedColor", 3 );
		}
		
		else if( color=="orange")
		{
			bodyMat[ selectedCar ].color = new Color32( 161, 63, 0, 255 );
			PlayerPrefs.SetInt( "selectedColor", 4 );
		}
		
		else if( color=="teal")
		{
			bodyMat[ selectedCar ].color = new Color32( 0, 128, 128, 255 );
			PlayerPrefs.SetInt( "selectedColor", 5 );
		}
		else if( color=="purple")
		{
			bodyMat[ selectedCar ].color = new Color32( 128, 0, 128, 255 );
			PlayerPrefs.SetInt( "selectedColor", 6 );
		}
		else if( color=="olive")
		{
			bodyMat[ selectedCar ].color = new Color32( 128, 128, 0, 255 );
			PlayerPrefs.SetInt( "selectedColor", 7 );
		}
		else if( color=="maroon")
		{
			bodyMat[ selectedCar ].color = new Color32( 128, 0, 0, 255 );
			PlayerPrefs.SetInt( "selectedColor", 6 );
		}
		else if( color=="grey")
		{
			bodyMat[ selectedCar ].color = new Color32( 128, 128, 128, 255 );
			PlayerPrefs.SetInt( "selectedColor", 6 );
		}
		else if( color == "default" )
		{
			// "default" stores 5 and picks a fixed colour per car index 0 to 9; for any other
			// index only the pref is written.
			PlayerPrefs.SetInt( "selectedColor", 5 );
			if( selectedCar == 0 )
			{
				bodyMat[ selectedCar ].color = new Color32( 197, 130, 12, 255 );
			}
			else if( selectedCar == 1 )
			{
				bodyMat[ selectedCar ].color = new Color32( 60, 0, 0, 255 );
			}
			else if( selectedCar == 2 )
			{
				bodyMat[ selectedCar ].color = new Color32( 0, 0, 0, 255 );
			}
			else if( selectedCar == 3 )
			{
				bodyMat[ selectedCar ].color = new Color32( 83, 49, 19, 255 );
			}
			else if( selectedCar == 4 )
			{
				bodyMat[ selectedCar ].color = new Color32( 201, 24, 24, 255 );
			}
			else if( selectedCar == 5 )
			{
				bodyMat[ selectedCar ].color = new Color32( 32, 73, 114, 255 );
			}
			else if( selectedCar == 6 )
			{
				bodyMat[ selectedCar ].color = new Color32( 5, 121, 234, 255 );
			}
			else if( selectedCar == 7 )
			{
				bodyMat[ selectedCar ].color = new Color32( 128, 128, 0, 255 );
			}
			else if( selectedCar == 8 )
			{
				bodyMat[ selectedCar ].color = new Color32( 128, 128, 128, 255 );
			}
			else if( selectedCar == 9 )
			{
				bodyMat[ selectedCar ].color = new Color32( 128, 128, 128, 255 );
			}			
		}
	}
	/// <summary>
	/// Sets the rim reflect colour from an ordinal name and stores 0 to 5 under "selectedDisk", the
	/// same mapping Start reads back. An unknown name changes nothing.
	/// </summary>
	public void ChangeRim( string rim )
	{
		if( rim == "first" )
		{
			tireMat.SetColor("_ReflectColor", Color.red);
			PlayerPrefs.SetInt("selectedDisk", 0);
		}
		else if( rim == "second" )
		{
			tireMat.SetColor("_ReflectColor", Color.blue);
			PlayerPrefs.SetInt("selectedDisk", 1);
		}
		else if( rim == "third" )
		{
			tireMat.SetColor("_ReflectColor", Color.green);
			PlayerPrefs.SetInt("selectedDisk", 2);
		}
		else if( rim == "four" )
		{
			tireMat.SetColor("_ReflectColor", Color.yellow);
			PlayerPrefs.SetInt("selectedDisk", 3);
		}
		
		else if( rim == "five" )
		{
			tireMat.SetColor("_ReflectColor", new Color32(161, 63, 0, 255));
			PlayerPrefs.SetInt("selectedDisk", 4);
		}
		else if(rim == "default")
		{
			tireMat.SetColor("_ReflectColor", new Color32(0, 0, 0, 255));
			PlayerPrefs.SetInt("selectedDisk", 5);
		}
	}
	/// <summary>
	/// Same effect as ChangeRim, keyed by colour names instead: red, blue, green, yellow, orange
	/// and default give 0 to 5.
	/// </summary>
	public void ChangeColorDisk(string color)
	{
		if(color == "red")
		{
			tireMat.SetColor("_ReflectColor", Color.red);
			PlayerPrefs.SetInt("selectedDisk", 0);
		}
		else if(color == "blue")
		{
			tireMat.SetColor("_ReflectColor", Color.blue);
			PlayerPrefs.SetInt("selectedDisk", 1);
		}
		else if(color == "green")
		{
			tireMat.SetColor("_ReflectColor", Color.green);
			PlayerPrefs.SetInt("selectedDisk", 2);
		}
		else if(color == "yellow")
		{
			tireMat.SetColor("_ReflectColor", Color.yellow);
			PlayerPrefs.SetInt("selectedDisk", 3);
		}
		else if(color == "orange")
		{
			tireMat.SetColor("_ReflectColor", new Color32(161, 63, 0, 255));
			PlayerPrefs.SetInt("selectedDisk", 4);
		}
		else if(color == "default")
		{
			tireMat.SetColor("_ReflectColor", new Color32(0, 0, 0, 255));
			PlayerPrefs.SetInt("selectedDisk", 5);
		}
	}

	/// <summary>
	/// Swaps the shared tyre material's main texture for tyretexlist[0..5] and stores that index
	/// under "selectedtyre"; an unknown name changes nothing.
	/// </summary>
	public void changecolortyre(string tyre)
	{
		if(tyre == "one")
		{
			tireTEx.mainTexture = tyretexlist[0];
			PlayerPrefs.SetInt("selectedtyre",0);
		}
		else if(tyre == "two")
		{
			tireTEx.mainTexture = tyretexlist[1];
			PlayerPrefs.SetInt("selectedtyre",1);
		}
		else if(tyre == "three")
		{
			tireTEx.mainTexture = tyretexlist[2];
			PlayerPrefs.SetInt("selectedtyre",2);
		}
		else if(tyre == "four")
		{
			tireTEx.mainTexture = tyretexlist[3];
			PlayerPrefs.SetInt("selectedtyre",3);
		}
		else if(tyre == "five")
		{
			tireTEx.mainTexture = tyretexlist[4];
			PlayerPrefs.SetInt("selectedtyre",4);
		}
		else if(tyre == "default")
		{
			tireTEx.mainTexture = tyretexlist[5];
			PlayerPrefs.SetInt("selectedtyre",5);
		}
	}

	/// <summary>
	/// For each index i of the selected car's AllWeals array, deactivates child i of the object at
	/// that index, so the object at index i must have more than i children.
	/// </summary>
	void HideRims () 
	{
		for(int i=0; i<My_cars[ selectedCar ].AllWeals.Length  ; i++)
		{
			My_cars[ selectedCar ].AllWeals[ i ].transform.GetChild(  i  ).gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Hides the current rims, writes the chosen rim index (0 to 8) under "rim", then calls
	/// updaterims on every active Rim_selector in the scene.
	/// </summary>
	public void changeRim_tyre(string rim)
	{
		
		// HideRims runs before the name is checked, so an unknown name still hides rims but writes
		// no pref and calls no Rim_selector.
		HideRims ();
		if(rim == "one")
		{
			PlayerPrefs.SetInt("rim", 0);
			print ("called");
			// FindObjectsOfType returns only active objects, so a Rim_selector on an inactive car
			// is not updated here. The pref is written before these calls.
			Rim_selector[] rimSelectors = FindObjectsOfType( typeof( Rim_selector ) ) as Rim_selector[];
			for(int i=0 ; i < rimSelectors.Length ; i++)
			{
				rimSelectors[i].updaterims();
			}
		}
		else if(rim == "two")
		{
			PlayerPrefs.SetInt("rim", 1);
			Rim_selector[] rimSelectors = FindObjectsOfType( typeof( Rim_selector ) ) as Rim_selector[];
			for(int i=0 ; i < rimSelectors.Length ; i++)
			{
				rimSelectors[i].updaterims();
			}
		}
		else if(rim == "three")
		{
			PlayerPrefs.SetInt("rim", 2);
			Rim_selector[] rimSelectors=FindObjectsOfType( typeof( Rim_selector ) ) as Rim_selector[];
			for(int i=0 ; i < rimSelectors.Length;i++)
			{
				rimSelectors[i].updaterims();
			}
		}
		else if(rim == "four")
		{
			PlayerPrefs.SetInt("rim", 3);
			Rim_selector[] rimSelectors = FindObjectsOfType( typeof( Rim_selector ) ) as Rim_selector[];
			for(int i=0 ; i < rimSelectors.Length;i++)
			{
				rimSelectors[i].updaterims();
			}
		}
		else if(rim == "five")
		{
			PlayerPrefs.SetInt("rim", 4);
			Rim_selector[] rimSelectors = FindObjectsOfType(typeof(Rim_selector)) as Rim_selector[];
			for(int i=0 ; i < rimSelectors.Length;i++)
			{
				rimSelectors[i].updaterims();
			}
		}
		else if(rim == "six")
		{
			PlayerPrefs.SetInt("rim", 5);
			Rim_selector[] rimSelectors=FindObjectsOfType( typeof( Rim_selector ) ) as Rim_selector[];
			for(int i=0 ; i < rimSelectors.Length;i++)
			{
				rimSelectors[i].updaterims();
			}
		}
		else if(rim == "seven")
		{
			PlayerPrefs.SetInt("rim", 6);
			Rim_selector[] rimSelectors=FindObjectsOfType( typeof( Rim_selector ) ) as Rim_selector[];
			for(int i=0 ; i < rimSelectors.Length ; i++)
			{
				rimSelectors[i].updaterims();
			}
		}
		else if(rim == "eight")
		{
			PlayerPrefs.SetInt("rim", 7);
			Rim_selector[] rimSelectors=FindObjectsOfType( typeof( Rim_selector ) ) as Rim_selector[];
			for(int i=0 ; i < rimSelectors.Length ; i++)
			{
				rimSelectors[i].updaterims();
			}
		}
		else if(rim == "nine")
		{
			PlayerPrefs.SetInt("rim", 8);
			Rim_selector[] rimSelectors=FindObjectsOfType( typeof( Rim_selector ) ) as Rim_selector[];
			for(int i=0 ; i < rimSelectors.Length ; i++)
			{
				rimSelectors[i].updaterims();
			}
		}
		else if(rim == "default")
		{
			
			// "default" writes the same index 0 as "one".
			PlayerPrefs.SetInt("rim", 0);
			print ("called");
			Rim_selector[] rimSelectors=FindObjectsOfType( typeof( Rim_selector ) ) as Rim_selector[];
			for(int i=0 ; i < rimSelectors.Length ; i++)
			{
				rimSelectors[i].updaterims();
			}
		}
	}
	
	/// <summary>
	/// Play button. An owned car saves its index and starts loading; a locked car disables the
	/// buyDisable buttons and shows either the buy dialog or the no-money dialog. Both paths then
	/// save the slider values and play the click sound.
	/// </summary>
	public void G0()
	{
		// A car counts as owned only when its "car{n}" pref is exactly 1; a missing key reads as
		// 0, which counts as locked.
		if(PlayerPrefs.GetInt("car"+ selectedCar.ToString())==1)
		{
			PlayerPrefs.SetInt("selectedcar", selectedCar);
			PlayerPrefs.SetInt("Vehicle", selectedCar);
			loading.gameObject.SetActive( true );
			// Raises background loading priority before the interstitial and the delayed LoadLevel
			// step.
			Application.backgroundLoadingPriority = ThreadPriority.High;
			if( ADManager.Instance )
			{
				ADManager.Instance.ShowInterstitial( );
				ADManager.Instance.ShowBannerTopLeft( );
				ADManager.Instance.ShowBannerTopRight( );
			}
			// LoadLevel waits two seconds before activating loadingg.
			StartCoroutine(LoadLevel());
		}
		else
		{
			// Locks the buttons in buyDisable until BuyYes or BuyNo unlocks them again.
			for( int i=0; i < buyDisable.Length; i++ )
			{
				buyDisable[ i ].gameObject.GetComponent<Button>( ).interactable = false;
			}
			diskColorPanal.gameObject.SetActive( false );
			upgradePanal.gameObject.SetActive( false );
			bodyColorPanal.gameObject.SetActive( false );
			// Prices by index are 5000, 8000, 12000, 15000, 18000, 22000 and 28000 for cars 1 to
			// 7. With a balance of 9000, car 2 shows buyDailog since 9000 >= 8000, while car 3
			// shows noMoneyDailog.
			if(selectedCar == 1)
			{
				if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=5000)
				{
					buyDailog.gameObject.SetActive (true);
				}
				else
				{
					noMoneyDailog.gameObject.SetActive (true);
				}
			}
			else if(selectedCar == 2)
			{
				if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=8000)
				{
					buyDailog.gameObject.SetActive (true);
				}
				else
				{
					noMoneyDailog.gameObject.SetActive (true);
				}
			}
			else if(selectedCar == 3)
			{
				if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=12000)
				{
					buyDailog.gameObject.SetActive (true);
				}
				else
				{
					noMoneyDailog.gameObject.SetActive (true);
				}
			}
			else if(selectedCar == 4)
			{
				if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=15000)
				{
					buyDailog.gameObject.SetActive (true);
				}
				else
				{
					noMoneyDailog.gameObject.SetActive (true);
				}
			}
			else if(selectedCar == 5)
			{
				if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=18000)
				{
					buyDailog.gameObject.SetActive (true);
				}
				else
				{
					noMoneyDailog.gameObject.SetActive (true);
				}
			}
			else if(selectedCar == 6)
			{
				if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=22000)
				{
					buyDailog.gameObject.SetActive (true);
				}
				else
				{
					noMoneyDailog.gameObject.SetActive (true);
				}
			}

			else if(selectedCar == 7)
			{
				if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=28000)
				{
					buyDailog.gameObject.SetActive (true);
				}
				else
				{
					noMoneyDailog.gameObject.SetActive (true);
				}
			}
			print("car::"+PlayerPrefs.GetInt("car"+selectedCar));
		}
		// These writes run on both branches, so the slider values are stored even when the car is
		// locked.
		PlayerPrefs.SetFloat( "f_chamber", F_Chamber.value );
		PlayerPrefs.SetFloat( "r_chamber", R_Chamber.value );
		PlayerPrefs.SetFloat( "f_suspention", F_Suspension.value );
		PlayerPrefs.SetFloat( "r_suspention", R_Suspension.value );
		PlayerPrefs.SetFloat( "f_size", F_WheelScale.value );
		PlayerPrefs.SetFloat( "r_size", R_WheelScale.value );

		if( Sound_Player.Instance )
		{
			Sound_Player.Instance.Play_Sound( );
		}
	}
	
	//for engine
	public void EngineUpgrade()
	{
		// Engine upgrade: allowed only for an owned car below level 10 when the balance covers the
		// stored engine price; any failed test plays the error clip.
		if(PlayerPrefs.GetInt("car"+ selectedCar.ToString())==1)
		{
			if(PlayerPrefs.GetInt("LvlEngine"+ selectedCar.ToString()) != 10)
			{
				// A price key that was never set reads as 0, and the balance check passes for any
				// balance of 0 or more.
				if(PlayerPrefs.GetInt("TotalEarning")>=PlayerPrefs.GetInt("priceEngine"+ selectedCar.ToString()))
				{
					// Charges the current price, raises the next price by 1000 and adds a level.
					// For example, balance 5000, price 2000 and level 3 become balance 3000, price
					// 3000 and level 4.
					PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning")-PlayerPrefs.GetInt("priceEngine"+ selectedCar.ToString()));
					
					// The price must go up after the charge above, or the player would be billed
					// the raised amount.
					PlayerPrefs.SetInt("priceEngine"+ selectedCar.ToString(), PlayerPrefs.GetInt("priceEngine"+ selectedCar.ToString())+1000);
					
					PlayerPrefs.SetInt("LvlEngine"+ selectedCar.ToString(), PlayerPrefs.GetInt("LvlEngine"+ selectedCar.ToString())+1);
					
					// Label path: upgradePanal child 0, row 0 for engine, then child 0 for the
					// level text and child 1 for the price text. Nitro, handling and speed use
					// rows 1, 2 and 3.
					upgradePanal.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text="Lvl "+PlayerPrefs.GetInt("LvlEngine"+ selectedCar.ToString());
					
					// At level 10 the price label reads "Max", and the != 10 check above refuses
					// further upgrades.
					if(PlayerPrefs.GetInt("LvlEngine"+ selectedCar.ToString())==10)
					{
						upgradePanal.GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text="Max";
					}
					else
					{
						upgradePanal.GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text="$"+PlayerPrefs.GetInt("priceEngine" + selectedCar.ToString());
					}
					youHave.text="$"+PlayerPrefs.GetInt("TotalEarning");
					GetComponent<AudioSource>().PlayOneShot(upgrade);
				}
				else
				{
					GetComponent<AudioSource>().PlayOneShot(error);
				}
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(error);
			}
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(error);
		}
	}

	//for Nitro
	public void NitroUpgrade()
	{
		// Nitro upgrade with the same rules and costs as EngineUpgrade, using the "LvlNitro{n}"
		// and "priceNitro{n}" keys and label row 1.
		if(PlayerPrefs.GetInt("car"+ selectedCar.ToString())==1)
		{
			if(PlayerPrefs.GetInt("LvlNitro"+ selectedCar.ToString()) != 10)
			{
				if(PlayerPrefs.GetInt("TotalEarning")>=PlayerPrefs.GetInt("priceNitro"+ selectedCar.ToString()))
				{
					PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning")-PlayerPrefs.GetInt("priceNitro"+ selectedCar.ToString()));
					
					PlayerPrefs.SetInt("priceNitro"+ selectedCar.ToString(), PlayerPrefs.GetInt("priceNitro"+ selectedCar.ToString())+1000);
					
					PlayerPrefs.SetInt("LvlNitro"+ selectedCar.ToString(), PlayerPrefs.GetInt("LvlNitro"+ selectedCar.ToString())+1);
					
					upgradePanal.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text="Lvl "+PlayerPrefs.GetInt("LvlNitro"+ selectedCar.ToString());
					
					if(PlayerPrefs.GetInt("LvlNitro"+ selectedCar.ToString())==10)
					{
						upgradePanal.GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text="Max";
					}
					else
					{
						upgradePanal.GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text="$"+PlayerPrefs.GetInt("priceNitro" + selectedCar.ToString());
					}
					youHave.text="$"+PlayerPrefs.GetInt("TotalEarning");
					GetComponent<AudioSource>().PlayOneShot(upgrade);
				}
				else
				{
					GetComponent<AudioSource>().PlayOneShot(error);
				}
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(error);
			}
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(error);
		}
	}

	//for Handling
	public void HandlingUpgrade()
	{
		// Handling upgrade with the same rules, using the "LvlHandle{n}" and "priceHandle{n}" keys
		// and label row 2.
		if(PlayerPrefs.GetInt("car"+ selectedCar.ToString())==1)
		{
			if(PlayerPrefs.GetInt("LvlHandle"+ selectedCar.ToString()) != 10)
			{
				if(PlayerPrefs.GetInt("TotalEarning")>=PlayerPrefs.GetInt("priceHandle"+ selectedCar.ToString()))
				{
					PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning")-PlayerPrefs.GetInt("priceHandle"+ selectedCar.ToString()));
				
					PlayerPrefs.SetInt("priceHandle"+ selectedCar.ToString(), PlayerPrefs.GetInt("priceHandle"+ selectedCar.ToString())+1000);
				
					PlayerPrefs.SetInt("LvlHandle"+ selectedCar.ToString(), PlayerPrefs.GetInt("LvlHandle"+ selectedCar.ToString())+1);
				
					upgradePanal.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text="Lvl "+PlayerPrefs.GetInt("LvlHandle"+ selectedCar.ToString());
				
					if(PlayerPrefs.GetInt("LvlHandle"+ selectedCar.ToString())==10)
					{
						upgradePanal.GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text="Max";
					}
					else
					{
						upgradePanal.GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text="$"+PlayerPrefs.GetInt("priceHandle" + selectedCar.ToString());
					}
					youHave.text="$"+PlayerPrefs.GetInt("TotalEarning");
					GetComponent<AudioSource>().PlayOneShot(upgrade);
				}
				else
				{
					GetComponent<AudioSource>().PlayOneShot(error);
				}
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(error);
			}
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(error);
		}
	}
	
	//for Speed
	public void SpeedUpgrade()
	{
		// Speed upgrade with the same rules, using the "LvlSpeed{n}" and "priceSpeed{n}" keys and
		// label row 3.
		if(PlayerPrefs.GetInt("car"+ selectedCar.ToString())==1)
		{
			if(PlayerPrefs.GetInt("LvlSpeed"+ selectedCar.ToString()) != 10)
			{
				if( PlayerPrefs.GetInt("TotalEarning")>=PlayerPrefs.GetInt("priceSpeed"+ selectedCar.ToString()))
				{
					PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning")-PlayerPrefs.GetInt("priceSpeed"+ selectedCar.ToString()));
				
					PlayerPrefs.SetInt("priceSpeed"+ selectedCar.ToString(), PlayerPrefs.GetInt("priceSpeed"+ selectedCar.ToString())+1000);
				
					PlayerPrefs.SetInt("LvlSpeed"+ selectedCar.ToString(), PlayerPrefs.GetInt("LvlSpeed"+ selectedCar.ToString())+1);
				
					upgradePanal.GetChild(0).GetChild(3).GetChild(0).GetComponent<Text>().text="Lvl "+PlayerPrefs.GetInt("LvlSpeed"+ selectedCar.ToString());
				
					if(PlayerPrefs.GetInt("LvlSpeed"+ selectedCar.ToString())==10)
					{
						upgradePanal.GetChild(0).GetChild(3).GetChild(1).GetComponent<Text>().text="Max";
					}
					else
					{
						upgradePanal.GetChild(0).GetChild(3).GetChild(1).GetComponent<Text>().text="$"+PlayerPrefs.GetInt("priceSpeed" + selectedCar.ToString());
					}
					youHave.text="$"+PlayerPrefs.GetInt("TotalEarning");
					GetComponent<AudioSource>().PlayOneShot(upgrade);
				}
				else
				{
					GetComponent<AudioSource>().PlayOneShot(error);
				}
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(error);
			}
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(error);
		}
	}
	
	/// <summary>
	/// Buy button: locks the buyDisable buttons, closes the body, disk and upgrade panels with
	/// their glows, then runs the same price test as G0's locked branch.
	/// </summary>
	public void BuyDailog()
	{
		for( int i = 0; i < buyDisable.Length; i++ )
		{
			buyDisable[ i ].gameObject.GetComponent<Button>( ).interactable = false;
		}
			diskColorPanal.gameObject.SetActive( false );
			upgradePanal.gameObject.SetActive( false );
			bodyColorPanal.gameObject.SetActive( false );
			diskGlow.gameObject.SetActive( false );
			bodyGlow.gameObject.SetActive( false );
			upgradeGlow.gameObject.SetActive( false );
		// The test needs the car pref to be 0 and the balance to reach the price; any index that
		// fails it shows noMoneyDailog, and indexes outside 1 to 7 show no dialog.
		if(selectedCar == 1)
		{
			if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=5000)
			{
				buyDailog.gameObject.SetActive (true);
			}
			else
			{
				noMoneyDailog.gameObject.SetActive (true);
			}
		}
		else if(selectedCar == 2)
		{
			if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=8000)
			{
				buyDailog.gameObject.SetActive (true);
			}
			else
			{
				noMoneyDailog.gameObject.SetActive (true);
			}
		}
		else if(selectedCar == 3)
		{
			if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=12000)
			{
				buyDailog.gameObject.SetActive (true);
			}
			else
			{
				noMoneyDailog.gameObject.SetActive (true);
			}
		}
		else if(selectedCar == 4)
		{
			if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=15000)
			{
				buyDailog.gameObject.SetActive (true);
			}
			else
			{
				noMoneyDailog.gameObject.SetActive (true);
			}
		}
		else if(selectedCar == 5)
		{
			if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=18000)
			{
				buyDailog.gameObject.SetActive (true);
			}
			else
			{
				noMoneyDailog.gameObject.SetActive (true);
			}
		}
		else if(selectedCar == 6)
		{
			if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=22000)
			{
				buyDailog.gameObject.SetActive (true);
			}
			else
			{
				noMoneyDailog.gameObject.SetActive (true);
			}
		}

		else if(selectedCar == 7)
		{
			if(PlayerPrefs.GetInt("car" + selectedCar.ToString())==0 && PlayerPrefs.GetInt("TotalEarning")>=28000)
			{
				buyDailog.gameObject.SetActive (true);
			}
			else
			{
				noMoneyDailog.gameObject.SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// Confirms a purchase: charges the listed price for cars 1 to 7 and marks the car owned. The
	/// balance is not checked again here, so this relies on buyDailog being shown only after the
	/// test in G0 or BuyDailog passed.
	/// </summary>
	public void BuyYes()
	{
		if(selectedCar == 1)
		{
			PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning")-5000);
		
			PlayerPrefs.SetInt("car1", 1);
		}
		else if( selectedCar == 2 )
		{
			PlayerPrefs.SetInt( "TotalEarning", PlayerPrefs.GetInt( "TotalEarning" ) - 8000 );
		
			PlayerPrefs.SetInt( "car2", 1 );
		}
		else if( selectedCar == 3 )
		{
			PlayerPrefs.SetInt( "TotalEarning", PlayerPrefs.GetInt( "TotalEarning" ) - 12000 );
		
			PlayerPrefs.SetInt( "car3", 1 );
		}
		else if( selectedCar == 4 )
		{
			PlayerPrefs.SetInt( "TotalEarning", PlayerPrefs.GetInt( "TotalEarning" ) - 15000 );
		
			PlayerPrefs.SetInt( "car4", 1 );
		}
		else if( selectedCar == 5 )
		{
			PlayerPrefs.SetInt( "TotalEarning", PlayerPrefs.GetInt( "TotalEarning" ) - 18000 );
		
			PlayerPrefs.SetInt( "car5", 1 );
		}
		else if( selectedCar == 6 )
		{
			PlayerPrefs.SetInt( "TotalEarning", PlayerPrefs.GetInt( "TotalEarning" ) - 22000 );
		
			PlayerPrefs.SetInt( "car6", 1 );
		}

		else if(selectedCar == 7)
		{
			PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning")-28000);
		
			PlayerPrefs.SetInt("car7", 1);
		}
		// The UI update below runs for any index, including ones that charged nothing.
		lockImage.gameObject.SetActive (false);
		buyDailog.gameObject.SetActive (false);
		youHave.text="$"+PlayerPrefs.GetInt("TotalEarning");
		price.text = "Owned";

		// Undoes the lock set when the dialog was opened and shows the arrows again.
		for( int i = 0; i < buyDisable.Length; i++ )
		{
			buyDisable[ i ].gameObject.GetComponent<Button>( ).interactable = true;
		}

		left.gameObject.SetActive( true );
		right.gameObject.SetActive( true );
		if( Sound_Player.Instance )
		{
			Sound_Player.Instance.Play_Sound( );
		}
	}
	
	/// <summary>
	/// Dismisses both purchase dialogs and restores the buttons and arrows locked by G0 or
	/// BuyDailog, without changing any pref.
	/// </summary>
	public void BuyNo()
	{
		buyDailog.gameObject.SetActive( false );
		noMoneyDailog.gameObject.SetActive( false );
		for( int i = 0; i < buyDisable.Length; i++ )
		{
			buyDisable[ i ].gameObject.GetComponent<Button>( ).interactable = true;
		}

		left.gameObject.SetActive( true );
		right.gameObject.SetActive( true );

		if( Sound_Player.Instance )
		{
			Sound_Player.Instance.Play_Sound( );
		}
	}
	
	/// <summary>
	/// Started by G0; WaitForSeconds uses scaled time, so after two seconds of game time it
	/// activates loadingg.
	/// </summary>
	IEnumerator LoadLevel() 
	{
		yield return new WaitForSeconds( 2.0f );

		loadingg.SetActive(true);
	
	}


	/// <summary>
	/// Started from Update on Escape; after two seconds it loads the scene named "Main".
	/// </summary>
	IEnumerator LoadMain() 
	{
		yield return new WaitForSeconds( 2.0f );
		
		Application.LoadLevel("Main");
	}

	/// <summary>
	/// Drops suspension and both wheel scales to their slider minimums; camber is left as it is.
	/// Assigning value invokes the slider's onValueChanged listeners when the value changes.
	/// </summary>
	public void SetMinimalValues()
	{
		F_Suspension.value = F_Suspension.minValue;
		R_Suspension.value = R_Suspension.minValue;
		R_WheelScale.value = R_WheelScale.minValue;
		F_WheelScale.value = F_WheelScale.minValue;
	}

	/// <summary>
	/// Saves all six sliders to prefs, then loads wheel scale and suspension back from the keys
	/// just written.
	/// </summary>
	public void PLay()
	{
		PlayerPrefs.SetFloat( "f_chamber", F_Chamber.value );
		PlayerPrefs.SetFloat( "r_chamber", R_Chamber.value );
		PlayerPrefs.SetFloat( "f_suspention", F_Suspension.value );
		PlayerPrefs.SetFloat( "r_suspention", R_Suspension.value );
		PlayerPrefs.SetFloat( "f_size", F_WheelScale.value );
		PlayerPrefs.SetFloat( "r_size", R_WheelScale.value );
		
		// These reads return the values just stored, so the sliders end as they were before the
		// call.
		F_WheelScale.value = PlayerPrefs.GetFloat( "f_size" );
		R_WheelScale.value = PlayerPrefs.GetFloat( "r_size" );
		F_Suspension.value = PlayerPrefs.GetFloat( "f_suspention" );
		R_Suspension.value = PlayerPrefs.GetFloat( "r_suspention" );
	}

	/// <summary>
	/// Copies the rear camber slider into the selected car's settings; My_cars needs an entry for
	/// every selectable index.
	/// </summary>
	public void Set_Rear_Chamber()
	{
		My_cars[ selectedCar ].R_ChamberValue = R_Chamber.value;
	}

	public void Set_Front_Chamber()
	{
		My_cars[ selectedCar ].F_ChamberValue = F_Chamber.value;
	}

	public void Set_Rear_Suspension()
	{
		My_cars[ selectedCar ].R_SuspensionValue = R_Suspension.value;
		
	}

	public void Set_Front_Suspension()
	{
		My_cars[ selectedCar ].F_SuspensionValue = F_Suspension.value;
	}

	/// <summary>
	/// Applies the rear wheel-scale slider to the selected car: stores it, scales both rear wheels
	/// uniformly and then picks the rear collider radius. R_Wheels needs at least two entries.
	/// </summary>
	public void Set_Rear_tyres()
	{

		My_cars[ selectedCar ].R_WheelScale = R_WheelScale.value;
		// A slider value of 1.3 gives a localScale of (1.3, 1.3, 1.3) on each rear wheel.
		My_cars[selectedCar].R_Wheels[ 0 ].transform.localScale = new Vector3(My_cars[selectedCar].R_WheelScale,My_cars[selectedCar].R_WheelScale,My_cars[selectedCar].R_WheelScale);
		My_cars[selectedCar].R_Wheels[ 1 ].transform.localScale = new Vector3(My_cars[selectedCar].R_WheelScale,My_cars[selectedCar].R_WheelScale,My_cars[selectedCar].R_WheelScale);

		
		// Must follow the scale update so the collider band matches the new size; 1.3 falls in the
		// 0.48 band.
		R_SetColliders();
	}

	/// <summary>
	/// Front counterpart of Set_Rear_tyres, using F_Wheels[0] and [1] and F_SetColliders.
	/// </summary>
	public void Set_Front_tyres()
	{

		My_cars[ selectedCar ].F_WheelScale = F_WheelScale.value;
		My_cars[selectedCar].F_Wheels[ 0 ].transform.localScale = new Vector3(My_cars[selectedCar].F_WheelScale,My_cars[selectedCar].F_WheelScale,My_cars[selectedCar].F_WheelScale);
		My_cars[selectedCar].F_Wheels[ 1 ].transform.localScale = new Vector3(My_cars[selectedCar].F_WheelScale,My_cars[selectedCar].F_WheelScale,My_cars[selectedCar].F_WheelScale);

		F_SetColliders();
		
	}

	/// <summary>
	/// Same effect as SetMinimalValues: suspension and wheel scales go to their minimums and camber
	/// is kept.
	/// </summary>
	public void Customize()
	{
		F_Suspension.value = F_Suspension.minValue;
		R_Suspension.value = R_Suspension.minValue;
		F_WheelScale.value = F_WheelScale.minValue;
		R_WheelScale.value = R_WheelScale.minValue;
	}

	/// <summary>
	/// Maps the front wheel-scale slider to a capsule radius on F_Colliders[0] and saves it as
	/// "F_Collider": [1, 1.2) gives 0.3452798, [1.2, 1.4) gives 0.48 and [1.4, 1.7] gives 0.66. A
	/// value of 1.5 gives 0.66.
	/// </summary>
	public void F_SetColliders()
	{
		// Values below 1 or above 1.7 match no band, so both the collider and the saved radius
		// stay unchanged.
		if(F_WheelScale.value >= 1 && F_WheelScale.value < 1.2f)
		{
			My_cars[selectedCar].F_Colliders[0].GetComponent<CapsuleCollider>().radius = 0.3452798f;
			PlayerPrefs.SetFloat("F_Collider", 0.3452798f);
		}
		else if(F_WheelScale.value >= 1.2f && F_WheelScale.value < 1.4f)
		{
			My_cars[selectedCar].F_Colliders[0].GetComponent<CapsuleCollider>().radius = 0.48f;
			PlayerPrefs.SetFloat("F_Collider", 0.48f);
		}
		else if(F_WheelScale.value >= 1.4f && F_WheelScale.value <= 1.7f)
		{
			My_cars[selectedCar].F_Colliders[0].GetComponent<CapsuleCollider>().radius = 0.66f;
			PlayerPrefs.SetFloat("F_Collider", 0.66f);
		}
	}
	
	/// <summary>
	/// Rear counterpart of F_SetColliders, using the same bands and radii for R_Colliders[0] and
	/// the "R_Collider" key.
	/// </summary>
	public void R_SetColliders()
	{
		if(R_WheelScale.value >= 1 && R_WheelScale.value < 1.2f)
		{
			My_cars[selectedCar].R_Colliders[0].GetComponent<CapsuleCollider>().radius = 0.3452798f;
			PlayerPrefs.SetFloat("R_Collider", 0.3452798f);
		}
		else if(R_WheelScale.value >= 1.2f && R_WheelScale.value < 1.4f)
		{
			My_cars[selectedCar].R_Colliders[0].GetComponent<CapsuleCollider>().radius = 0.48f;
			PlayerPrefs.SetFloat("R_Collider", 0.48f);
		}
		else if(R_WheelScale.value >= 1.4f && R_WheelScale.value <= 1.7f)
		{
			My_cars[selectedCar].R_Colliders[0].GetComponent<CapsuleCollider>().radius = 0.66f;
			PlayerPrefs.SetFloat("R_Collider", 0.66f);
		}
	}
	
	/// <summary>
	/// Per-car data edited in the Inspector through My_cars: tuning values written by the Set_*
	/// methods, the wheel objects that get scaled, the wheels HideRims walks through and the
	/// colliders resized by the SetColliders methods.
	/// </summary>
	[System.Serializable]
	public class CarSettingother
	{
		public 			float 		F_ChamberValue;
		public 			float 		F_WheelScale;
		public 			float 		F_SuspensionValue;

		public 			float 		R_ChamberValue;
		public 			float 		R_WheelScale;
		public 			float 		R_SuspensionValue;

		public 			GameObject[] 	F_Wheels;
		public 			GameObject[] 	R_Wheels;
		/// <summary>
		/// Walked by HideRims, which uses each entry's index as the child index to hide.
		/// </summary>
		public 			GameObject[] 	AllWeals;
		
		/// <summary>
		/// Only element 0 of each collider array is resized by F_SetColliders and R_SetColliders.
		/// </summary>
		public 			CapsuleCollider[] 	F_Colliders;
		public 			CapsuleCollider[] 	R_Colliders;
		
		public 			GameObject[] 	totalwheels;



	}

	/// <summary>
	/// Back button: plays the click sound, sets the Loading component's SceneName on loading to
	/// "mainmenu", then activates loadingg.
	/// </summary>
	public void backtomain()
	{
		if( Sound_Player.Instance )
		{
			Sound_Player.Instance.Play_Sound( );
		}
		// SceneName is set before loadingg is activated, and GetComponent requires a Loading
		// component on the loading object.
		loading.GetComponent<Loading>( ).SceneName = "mainmenu";
		loadingg.gameObject.SetActive( true );

		if( ADManager.Instance )
		{
			ADManager.Instance.BackPress( );
		}
	}
}
