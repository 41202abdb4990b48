/*
 * Button tagged with a purchasable car type. Each time it is enabled, the pink Lambo button hides
 * itself when the dynamic rate-us flag is set. Other types and isRateUsButton have no effect here.
 */
using UnityEngine;

public class PurchaseButtons : MonoBehaviour
{
	public allPurchasableCars myType;

	public bool isRateUsButton;

	private void OnEnable()
	{
		if (this.myType == allPurchasableCars.pinkLambo)
		{
			print("lambo rate status " + GameConstants.dynamic_rateus);
			if (GameConstants.dynamic_rateus)
			{
				print("there");
				gameObject.SetActive(false);
			}
		}
	}

	private void Update()
	{
	}

	public enum allPurchasableCars
	{
		pinkLambo,
		porsche,
		miniTruck,
		combo,
		cadillac,
		merc,
		camero,
		nissan_gtr,
		aston_martin_db5,
		chev_s10,
		hummer,
		shelby_kr_pro,
		silvia_s13r,
		bmw_gt3,
		r8,
		range_rover,
		ferrari_458,
		mc_laren,
		agera,
		Dodge_charger
	}
}
