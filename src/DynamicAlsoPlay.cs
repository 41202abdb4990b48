/*
 * Fills a four-slot cross-promotion page with banner images, thumbnails, click URLs and campaign
 * names. Start shows page 0 and, only when online, runs a coroutine that fetches JSON from the
 * dynamic data link and decodes it with MiniJSON. It then downloads each slot's image and
 * thumbnail one after another. When offline, or when that request fails, default sprite textures
 * fill all eight images. The promoClick handlers open a slot's stored URL, and ShowAlsoPlayPage
 * switches between the four pages.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DynamicAlsoPlay : MonoBehaviour
{
	public RawImage alsoPlayImg01;
	public RawImage alsoPlayImg02;
	public RawImage alsoPlayImg03;
	public RawImage alsoPlayImg04;
	public string clickURL01;
	public string clickURL02;
	public string clickURL03;
	public string clickURL04;
	public string promo01;
	public string promo02;
	public string promo03;
	public string promo04;
	
	/// <summary>
	/// Set by the coroutine. The matching promoClick handler does nothing while it is still null
	/// and logs its url when clicked.
	/// </summary>
	WWW imgLink01;
	WWW imgLink02;
	WWW imgLink03;
	WWW imgLink04;
	/// <summary>
	/// Static. Start resets it to false, and it becomes true only if the full fetch completes with
	/// a texture on the first banner.
	/// </summary>
	public static bool bDataLoad;
	public Sprite defaultImage01;
	public Sprite defaultImage02;
	public Sprite defaultImage03;
	public Sprite defaultImage04;

	//Thumb Container
	public RawImage thumb01;
	public RawImage thumb02;
	public RawImage thumb03;
	public RawImage thumb04;
	public Sprite defThumb01;
	public Sprite defThumb02;
	public Sprite defThumb03;
	public Sprite defThumb04;

	//ThumbImage Container
	WWW thumbImgLink01;
	WWW thumbImgLink02;
	WWW thumbImgLink03;
	WWW thumbImgLink04;

	public RectTransform arrowOnAlsoPlay;

	/// <summary>
	/// Indexed in step with selectedImages, so selectedImages needs at least as many entries as
	/// Pages.
	/// </summary>
	public GameObject[] Pages;
	public GameObject[] selectedImages;

	// Use this for initialization
	void Start () {
		bDataLoad = false;
		ShowAlsoPlayPage (0);
		// Reachability is checked once, here. Without a connection the defaults are applied and
		// nothing is fetched.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (FetchPromoData_alsoplay ());
		}	else {
			
			alsoPlayImg01.texture = defaultImage01.texture;
			alsoPlayImg02.texture = defaultImage02.texture;
			alsoPlayImg03.texture = defaultImage03.texture;
			alsoPlayImg04.texture = defaultImage04.texture;

			thumb01.texture = defThumb01.texture;
			thumb02.texture = defThumb02.texture;
			thumb03.texture = defThumb03.texture;
			thumb04.texture = defThumb04.texture;



		}
	}
	
	public IEnumerator FetchPromoData_alsoplay() 
	{
		WWW req = new WWW(RALVENIXGameConstants.dynamicDataLink);
		yield return req;
		if (req.error == null)
		{
        	// Expected shape: result → more_games → "one" to "four", each holding image_url,
        	// thumb_image_url, click_url and campaign. If a key is absent, the lookup yields null
        	// and the next access throws, which ends the coroutine and leaves the later slots
        	// unchanged.
        	var reqData = (Hashtable)MiniJSON.jsonDecode(req.text);

			var result = reqData["result"] as Hashtable;
			var promo = result["more_games"] as Hashtable;

			var promoNo_1=promo["one"] as Hashtable;
			imgLink01 = new WWW(promoNo_1["image_url"].ToString());
			// Each yield waits for its download to finish, so the slots load strictly in order:
			// one, two, three, then four.
			yield return imgLink01;
			imgLink01 = new WWW(promoNo_1["image_url"].ToString());
			yield return imgLink01;
			thumbImgLink01 = new WWW(promoNo_1["thumb_image_url"].ToString());
			yield return thumbImgLink01;
			// A texture is assigned only on a successful download. A failed image keeps whatever
			// texture the slot already had, and the defaults are not applied in this branch.
			if (thumbImgLink01.error == null && thumbImgLink01.texture != null) {

				thumb01.texture=thumbImgLink01.texture;

			}

			if (imgLink01.error == null && imgLink01.texture != null)
			{
				
				alsoPlayImg01.texture=imgLink01.texture;
				
				
			}
			// The click URL and campaign are stored even when the slot's image failed, so the slot
			// stays clickable.
			clickURL01 = promoNo_1["click_url"].ToString();
			promo01 = promoNo_1["campaign"].ToString();
			// ===============================================================================================
			
			var promoNo_2=promo["two"] as Hashtable;
			imgLink02 = new WWW(promoNo_2["image_url"].ToString());
			yield return imgLink02;
			if (imgLink02.error == null && imgLink02.texture != null)
			{

				alsoPlayImg02.texture=imgLink02.texture;

			}

			thumbImgLink02 = new WWW(promoNo_2["thumb_image_url"].ToString());
			yield return thumbImgLink02;
			if (thumbImgLink02.error == null && thumbImgLink02.texture != null) {
				
				thumb02.texture=thumbImgLink02.texture;
				
			}

			clickURL02 = promoNo_2["click_url"].ToString();
			promo02 = promoNo_2["campaign"].ToString();
			
			// ===============================================================================================
			
			var promoNo_3=promo["three"] as Hashtable;
			imgLink03 = new WWW(promoNo_3["image_url"].ToString());
			yield return imgLink03;
			if (imgLink03.error == null && imgLink03.texture != null)
			{
				
				alsoPlayImg03.texture=imgLink03.texture;

			}

			thumbImgLink03 = new WWW(promoNo_3["thumb_image_url"].ToString());
			yield return thumbImgLink03;
			if (thumbImgLink03.error == null && thumbImgLink03.texture != null) {
				
				thumb03.texture=thumbImgLink03.texture;
				
			}

			clickURL03 = promoNo_3["click_url"].ToString();
			promo03 = promoNo_3["campaign"].ToString();
			// ===============================================================================================
			
			var promoNo_4=promo["four"] as Hashtable;
			imgLink04 = new WWW(promoNo_4["image_url"].ToString());
			yield return imgLink04;
			if (imgLink04.error == null && imgLink04.texture != null)
			{
				
				alsoPlayImg04.texture=imgLink04.texture;

			}
			thumbImgLink04 = new WWW(promoNo_4["thumb_image_url"].ToString());
			yield return thumbImgLink04;
			if (thumbImgLink04.error == null && thumbImgLink04.texture != null) {
				
				thumb04.texture=thumbImgLink04.texture;
			}

			clickURL04 = promoNo_4["click_url"].ToString();
			promo04 = promoNo_4["campaign"].ToString();

			// Only the first banner is checked when setting the loaded flag.
			if (alsoPlayImg01.texture != null) {
				bDataLoad = true;
			}
		}
		else 
		{
			// The whole request failed, so every slot falls back to its default sprite's texture.
			Debug.Log ("Error! Error!");
			alsoPlayImg01.texture = defaultImage01.texture;
			alsoPlayImg02.texture = defaultImage02.texture;
			alsoPlayImg03.texture = defaultImage03.texture;
			alsoPlayImg04.texture = defaultImage04.texture;
			thumb01.texture = defThumb01.texture;
			thumb02.texture = defThumb02.texture;
			thumb03.texture = defThumb03.texture;
			thumb04.texture = defThumb04.texture;
		}
	}
	
	/// <summary>
	/// Runs only when online. It returns silently before that slot's image request exists or when
	/// its URL is empty, and otherwise opens the URL and logs the image request's url.
	/// </summary>
	public void promoClick1()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (imgLink01 == null || string.IsNullOrEmpty(clickURL01)) return;
			Application.OpenURL(clickURL01);
			GAHelper.LogEvent("Cross promotion - 1", "Image URL", imgLink01.url.ToString(),1);
		}	else {
			Prime31.EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}
	
	public void promoClick2()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (imgLink02 == null || string.IsNullOrEmpty(clickURL02)) return;
			Application.OpenURL(clickURL02);
			GAHelper.LogEvent("Cross promotion - 2", "Image URL", imgLink02.url.ToString(),1);
		}	else {
			Prime31.EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}
	
	public void promoClick3()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (imgLink03 == null || string.IsNullOrEmpty(clickURL03)) return;
			Application.OpenURL(clickURL03);
			GAHelper.LogEvent("Cross promotion - 3", "Image URL", imgLink03.url.ToString(),1);
		}	else {
			Prime31.EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}
	
	public void promoClick4()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (imgLink04 == null || string.IsNullOrEmpty(clickURL04)) return;
			Application.OpenURL(clickURL04);
			GAHelper.LogEvent("Cross promotion - 4", "Image URL", imgLink04.url.ToString(),1);
		}	else {
			Prime31.EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}
	
	/// <summary>
	/// Example with pageNum 2: Pages[2] and selectedImages[2] are turned on and the rest off, "View
	/// Cross Promotion 2" is logged, and the arrow moves to y −35.3. A value outside 0–3 hides
	/// every page and leaves the arrow where it was.
	/// </summary>
	public void ShowAlsoPlayPage(int pageNum)
	{
		for(int i = 0;i<Pages.Length;i++)
		{
			if (pageNum == i) {
				
				Pages[i].SetActive(true);
				selectedImages[i].SetActive(true);
				GAHelper.LogEvent("View Cross Promotion "+i, "Tapped");
			} else {
				
				Pages[i].SetActive(false);
				selectedImages[i].SetActive(false);
			}
			
		}

		if (pageNum == 0) {
			arrowOnAlsoPlay.anchoredPosition = new Vector2(-10,88.85f);
		}else if(pageNum == 1){
			arrowOnAlsoPlay.anchoredPosition = new Vector2(-10,32.5f);
		}else if(pageNum == 2){
			arrowOnAlsoPlay.anchoredPosition = new Vector2(-10,-35.3f);
		}else if(pageNum == 3){
			arrowOnAlsoPlay.anchoredPosition = new Vector2(-10,-100.1f);
		}

	}
	
}
