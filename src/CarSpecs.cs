/*
 * Fills in one car's card in the vehicle selection menu each time it is enabled, using ownership
 * and upgrade data saved in PlayerPrefs. Awake takes the car's index from the card's position
 * among its siblings, and that index is appended to every saved key, so reordering the cards
 * changes which saved data each card shows. After the card is refreshed, OnEnable calls PLay on
 * the VehicleSelection.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSpecs : MonoBehaviour {


	public Transform top;
	public Transform handle;
	public Transform accel;

	public Text price;
	public Transform upgradePannal;
	public Transform lockImage;
	public Button buyButton;

	[HideInInspector] public int carNumb;

	public float topValue;
	public float handleValue;
	public float accelValue;

	public int priceValue;

	public VehicleSelection vs;


	void Awake()
	{
		// Awake runs before OnEnable on first activation, so carNumb is set before any key is
		// built.
		carNumb = transform.GetSiblingIndex();
	}

	void OnEnable()
	{
		// Only the x axis is stretched, so a value of 0.5 draws the bar at half its authored
		// width.
		top.localScale = new Vector3(topValue,1,1);
		handle.localScale = new Vector3(handleValue,1,1);
		accel.localScale = new Vector3(accelValue,1,1);

		if(PlayerPrefs.GetInt("car"+carNumb)==1)
		{
			price.text = "Owned";
			lockImage.gameObject.SetActive(false);
			buyButton.interactable = false;

		}
		else
		{
			price.text = "$"+priceValue;
			lockImage.gameObject.SetActive(true);
			buyButton.interactable = true;

			// Car 0 counts as owned even without a saved flag, overriding the locked state set
			// above.
			if(carNumb==0)
			{
				price.text = "Owned";
				lockImage.gameObject.SetActive(false);
				buyButton.interactable = false;
			}

		}

		// Upgrades
		upgradePannal.GetChild(0).GetChild(0).GetComponent<Text>().text = "Lvl "+PlayerPrefs.GetInt("LvlEngine" + carNumb);
		if(PlayerPrefs.GetInt("LvlEngine" + carNumb)==10)
		{
			upgradePannal.GetChild(0).GetChild(1).GetComponent<Text>().text = "Max";
		}
		else
		{
			upgradePannal.GetChild(0).GetChild(1).GetComponent<Text>().text = "$"+PlayerPrefs.GetInt("priceEngine" + carNumb);
		}

		// Pannal nitro
		upgradePannal.GetChild(1).GetChild(0).GetComponent<Text>().text = "Lvl "+PlayerPrefs.GetInt("LvlNitro" + carNumb);
		if(PlayerPrefs.GetInt("LvlNitro" + carNumb)==10)
		{
			upgradePannal.GetChild(1).GetChild(1).GetComponent<Text>().text = "Max";
		}
		else
		{
			upgradePannal.GetChild(1).GetChild(1).GetComponent<Text>().text = "$"+PlayerPrefs.GetInt("priceNitro" + carNumb).ToString();
		}

		// Pannal handle
		upgradePannal.GetChild(2).GetChild(0).GetComponent<Text>().text = "Lvl "+PlayerPrefs.GetInt("LvlHandle" + carNumb);
		if(PlayerPrefs.GetInt("LvlHandle" + carNumb)==10)
		{
			upgradePannal.GetChild(2).GetChild(1).GetComponent<Text>().text = "Max";
		}
		else
		{
			upgradePannal.GetChild(2).GetChild(1).GetComponent<Text>().text = "$"+PlayerPrefs.GetInt("priceHandle" + carNumb);
		}

		// Pannal accel
		upgradePannal.GetChild(3).GetChild(0).GetComponent<Text>().text = "Lvl "+PlayerPrefs.GetInt("LvlSpeed" + carNumb);
		if(PlayerPrefs.GetInt("LvlSpeed" + carNumb)==10)
		{
			upgradePannal.GetChild(3).GetChild(1).GetComponent<Text>().text = "Max";
		}
		else
		{
			upgradePannal.GetChild(3).GetChild(1).GetComponent<Text>().text = "$"+PlayerPrefs.GetInt("priceSpeed" + carNumb);
		}



		vs.PLay ();
	}


	void Update () {
		
	}
}
