/*
 * Shows a full-screen promotional banner downloaded from a server-supplied image URL, limited by a
 * first-launch skip, a cooldown stored in PlayerPrefs, and non-empty image and link URLs.
 * LoadServerData or SetUrls stores the URLs on the singleton, which Initialize creates from a
 * prefab. CreateCrossPromotion then starts a coroutine that downloads and sizes the image and
 * opens the banner. While the banner is open the game is paused. Update fades the banner in,
 * handles taps and Escape, and fades it out before DestroyBanner restores time and hides the
 * panel. Listeners learn of open and close through CrossPromotionPanelActive, and regaining focus
 * can start a new check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------------------------------

public class CALVAVEX_CrossPromotion : MonoBehaviour 
{
	private string bannerURL = string.Empty;
	private string linkURL = string.Empty;
	private string trackingURL = string.Empty;
	//----------------------------------------------------------------------
	
	public static CALVAVEX_CrossPromotion Instance = null;

	//----------------------------------------------------------------------

	public static float hoursBetweenCrossPromoBanners = 24f;

	//----------------------------------------------------------------------

	[HideInInspector]
	public static bool IsBannerOpen = false;
	private Texture2D bannerTexture = null;
	private float bannerWidth = 0f;
	private float bannerHeight = 0f;

	private DateTime appLostFocusTime;

	//----------------------------------------------------------------------

	private Camera cam = null;
	private GameObject Container = null;
	private Transform displayQuad = null;
	private Transform tickButton = null;
	private Transform crossButton = null;
	private Transform overlayBox = null;

	private Material displayMaterial = null;
	private Material[] materials = null;
	private bool fading = false;
	private bool fadeIn = false;
	private Color fadeColor = new Color(1f, 1f, 1f, 0f);

	void Awake()
	{
		// The prefab's first child must hold the display quad, tick button, cross button and
		// overlay box as children 0 to 3, in that order.
		Container = transform.GetChild (0).gameObject;
		displayQuad = Container.transform.GetChild (0);
		tickButton = Container.transform.GetChild (1);
		crossButton = Container.transform.GetChild (2);
		overlayBox = Container.transform.GetChild (3);
		cam = GetComponent<Camera> ();
		// Reading Renderer.material gives a per-renderer instance, so setting the texture does not
		// change the shared asset.
		displayMaterial = displayQuad.gameObject.GetComponent<MeshRenderer> ().material;
		
		// Passing true also collects renderers on inactive children, so every part of the panel
		// joins the fade.
		Renderer[] componentMaterials = Container.GetComponentsInChildren<Renderer>(true);
		materials = new Material[componentMaterials.Length];
		for(int i=0;i<materials.Length;i++)
		{
			materials[i] = componentMaterials[i].material;
			// Every material starts fully transparent, so the first fade-in rises from alpha 0.
			materials[i].color = fadeColor;
		}
		// The panel stays hidden until OpenBanner activates it.
		Container.SetActive(false);
	}

	//--------------------------------------------------------

	public static string FormatURL(string url)
	{
		// An empty value stays empty, so a missing server value still reads as no URL.
		if(string.IsNullOrEmpty(url))
		{
			return url;
		}

		// Secure, App Store and Play Store schemes pass through unchanged.
		if(url.StartsWith("https://"))
		{
			return url;
		}
		
		if(url.StartsWith("http://"))
		{
			// Inserting "s" at index 4 turns the "http" prefix into "https" and keeps the rest of
			// the URL as it is.
			return url.Insert(4,"s");
		}
		
		if(url.StartsWith("itms://"))
		{
			return url;
		}

		if(url.StartsWith("market://"))
		{
			return url;
		}

		return "https://" + url;
	}

	//--------------------------------------------------------

	public void LoadServerData()
	{
		string url = string.Empty;
		string data = string.Empty;
		// Updates the static cooldown that IsPastCooldown reads.
		hoursBetweenCrossPromoBanners = MGServerData.instance.getFloat("crosspromocooldown", 0, false);
		data = CALVAVEX_CrossPromotion.FormatURL(MGServerData.instance.getString("crosspromoimage", string.Empty, false));
		url = CALVAVEX_CrossPromotion.FormatURL(MGServerData.instance.getString("crosspromoURL", string.Empty, false));
		trackingURL = CALVAVEX_CrossPromotion.FormatURL(MGServerData.instance.getString("crosspromoTrackingLink", string.Empty, false));
		
		Debug.Log ("***************** CROSS PROMO URL " + data);

		// Goes through SetUrls, which creates the panel if it does not exist yet.
		CALVAVEX_CrossPromotion.SetUrls (data, url, trackingURL);
	}
	
	//--------------------------------------------------------

	private static bool IsPastCooldown(out float timeRemaining)
	{
		// No stored view time means the banner was never closed, so the cooldown counts as passed.
		string timeCPWasSeen = PlayerPrefs.GetString("CrossPromoTime", string.Empty);
		if(timeCPWasSeen == string.Empty)
		{
			timeRemaining = hoursBetweenCrossPromoBanners;
			return true;
		}
		
		// A value that the current culture can't read also counts as past the cooldown.
		DateTime result;
		if(!DateTime.TryParse(timeCPWasSeen, out result))
		{
			timeRemaining = hoursBetweenCrossPromoBanners;
			return true;
		}
		// This is the number of hours since the last view, not the time left. For example, a view
		// 30 hours ago with a 24-hour cooldown gives 30 > 24, so the banner is allowed.
		timeRemaining = (float)(DateTime.UtcNow - result).TotalHours;
		return timeRemaining > hoursBetweenCrossPromoBanners;
	}

	private static void StoreWasViewed()
	{
		// Called on every close, including a close after a failed download, so any attempt
		// restarts the cooldown.
		PlayerPrefs.SetString("CrossPromoTime", DateTime.UtcNow.ToString());
	}

	//--------------------------------------------------------

	void Update()
	{
		// While a fade runs, taps are ignored and only the alpha changes.
		if(fading)
		{
			if(fadeIn)
			{
				// Unscaled time is used because OpenBanner sets timeScale to 0. At a rate of 3 per
				// second, a full fade takes about a third of a second.
				fadeColor.a += Time.unscaledDeltaTime * 3f;
				if(fadeColor.a >= 1f)
				{
					fadeColor.a = 1f;
					fading = false;
				}
			}
			else
			{
				fadeColor.a -= Time.unscaledDeltaTime * 3f;
				if(fadeColor.a <= 0f)
				{
					fadeColor.a = 0f;
					fading = false;
					// The panel is torn down only once the fade-out reaches alpha 0.
					DestroyBanner();
				}
			}
			for(int i=0;i<materials.Length;i++)
			{
				materials[i].color = fadeColor;
			}
			return;
		}

		if(!IsBannerOpen) return;
		
		if (Input.GetMouseButtonUp (0)) 
		{
			// The tap must fall inside the banner rectangle centred on the screen; taps outside it
			// do nothing.
			if(Mathf.Abs(Input.mousePosition.x - Screen.width * 0.5f) < bannerWidth * 0.5f)
			{
				if(Mathf.Abs(Input.mousePosition.y - Screen.height * 0.5f) < bannerHeight * 0.5f)
				{
					Vector3 mousePosInWorldCoords = cam.ScreenToWorldPoint(Input.mousePosition);
						
					// A tap within 0.1 world units of the cross button's centre closes the banner;
					// a tap anywhere else on the banner opens the link.
					if(Mathf.Abs(mousePosInWorldCoords.x - crossButton.position.x) < 0.1f 
					&& Mathf.Abs(mousePosInWorldCoords.y - crossButton.position.y) < 0.1f)
					{
						if(CALVAVEXWrappersCore.LogLevel >= LogLevel.All)
						{
							Debug.Log("CALVAVEX Cross Promotion: Closed without openning link.");
						}

						CloseBanner();
					}
					else
					{
						if(CALVAVEXWrappersCore.LogLevel >= LogLevel.All)
						{
							Debug.Log("CALVAVEX Cross Promotion: Opened link to cross promotion\n" + linkURL);
						}

						GoToLink();
						CloseBanner();
					}
				}
			}
		}
		else if (Input.GetKeyDown (KeyCode.Escape))
		{
			CloseBanner();
		}
	}

	
	//--------------------------------------------------------

	public static void Initialize()
	{
		if(Instance == null)
		{
			// Needs a "CrossPromotionPanel" prefab in Resources whose root carries this component
			// and a Camera.
			Instance = (GameObject.Instantiate(Resources.Load("CrossPromotionPanel")) as GameObject).GetComponent<CALVAVEX_CrossPromotion>();
			DontDestroyOnLoad(Instance.gameObject);
			// The camera stays off until OpenBanner, so the panel renders nothing while idle.
			Instance.cam.enabled = false;
			// These hide flags keep the panel and its parts out of the hierarchy and out of saved
			// scenes.
			Instance.gameObject.hideFlags = HideFlags.HideAndDontSave;
			Instance.Container.hideFlags = HideFlags.HideAndDontSave;
			Instance.displayQuad.hideFlags = HideFlags.HideAndDontSave;
			Instance.tickButton.hideFlags = HideFlags.HideAndDontSave;
			Instance.crossButton.hideFlags = HideFlags.HideAndDontSave;
			Instance.overlayBox.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	
	//--------------------------------------------------------

	public static void SetUrls(string bannerURL, string linkURL, string clickThroughURL)
	{
		// Ensures Instance exists before its fields are written.
		CALVAVEX_CrossPromotion.Initialize ();
		Instance.bannerURL = bannerURL;
		Instance.linkURL = linkURL;
		Instance.trackingURL = clickThroughURL;

	}

	//--------------------------------------------------------

	public static void CreateCrossPromotion()
	{
		Debug.Log("CALVAVEX Cross Promotion: Create");

		CALVAVEX_CrossPromotion.Initialize ();

		// On the very first call the flag is set and nothing is shown, so a banner can appear only
		// from the second call on.
		if(PlayerPrefs.GetInt ("CrossPromoTimeFirst", 0) == 0)
		{
			PlayerPrefs.SetInt("CrossPromoTimeFirst", 1);
			if (CALVAVEXWrappersCore.LogLevel >= LogLevel.All)
			{
				Debug.Log("CALVAVEX Cross Promotion: Aborted early - First time app started (We won't bother players until second attempt)");
			}
			return;
		}

		float tempCooldownRemaining = 0f;
		if(!IsPastCooldown(out tempCooldownRemaining))
		{
			if (CALVAVEXWrappersCore.LogLevel >= LogLevel.All)
			{
				Debug.Log("CALVAVEX Cross Promotion: Aborted early - Cooldown remaining: " + tempCooldownRemaining);
			}
			// The panel is reported closed without a close, which would rewrite the view time and
			// restart the cooldown.
			if(CrossPromotionPanelActive!=null)
			{
				CrossPromotionPanelActive(false);
			}
			return;
		}
		
		// Both the image and the link URL are required; an empty tracking URL is allowed.
		if(string.IsNullOrEmpty(Instance.bannerURL) || string.IsNullOrEmpty(Instance.linkURL))
		{
			if (CALVAVEXWrappersCore.LogLevel >= LogLevel.All)
			{
				Debug.Log("CALVAVEX Cross Promotion: Aborted early - Image URL or link URL empty");
			}
			if(CrossPromotionPanelActive!=null)
			{
				CrossPromotionPanelActive(false);
			}
			return;
		}
		
		// The coroutine runs on the singleton, so Abort can stop it with StopAllCoroutines.
		Instance.StartCoroutine(Instance.PullCrossPromoData());
	}

	//--------------------------------------------------------

	IEnumerator PullCrossPromoData()
	{
		// Skips the download if the banner is already showing.
		if(Container.activeSelf) yield break;
		Debug.Log("Checking for cross promotions: " + bannerURL);
		WWW www = new WWW(bannerURL);
		yield return www;
		if(!string.IsNullOrEmpty(www.error))
		{
			if(CALVAVEXWrappersCore.LogLevel >= LogLevel.Warnings)
			{
				Debug.Log("CALVAVEX Cross Promotion: Closed - Could not get cross promo image\n" + bannerURL + "\nError: " + www.error);
			}
			// CloseBanner marks the banner as viewed, so a failed download also waits out the
			// cooldown.
			CloseBanner();
			yield break;
		}

		if(www.texture == null)
		{
			if(CALVAVEXWrappersCore.LogLevel >= LogLevel.Warnings)
			{
				Debug.Log("CALVAVEX Cross Promotion: Closed - Cross promo image corrupted or misssing\n" + bannerURL);
			}
			CloseBanner();
			yield break;
		}

		bannerTexture = www.texture;
		bannerTexture.wrapMode = TextureWrapMode.Clamp;
		displayMaterial.mainTexture = bannerTexture;
		
		// Sizing example: on a 1920x1080 screen with a 1024x512 image (aspect 2), the height is
		// 1026 and the width 2052.
		float bannerAspectRatio = (float)bannerTexture.width / (float)bannerTexture.height;
		
		bannerHeight = (float)Screen.height * 0.95f;
		bannerWidth = bannerHeight * bannerAspectRatio;
		// 2052 exceeds 95% of the width (1824), so both sides scale by 1824/2052 ≈ 0.889, giving
		// 1824 by 912. The aspect ratio variable is reused here as the scale factor.
		if(bannerWidth > (Screen.width * 0.95f))
		{
			bannerAspectRatio = Screen.width * 0.95f / bannerWidth;
			bannerWidth *= bannerAspectRatio;
			bannerHeight *= bannerAspectRatio;
		}

		// The scale is in screen-height units, so 912/1080 gives a quad about 0.844 tall.
		displayQuad.localScale = new Vector3 (bannerWidth / Screen.height, bannerHeight / Screen.height, 1f);
		
		// The tick sits 0.05 in from the bottom-right corner and the cross 0.05 in from the
		// bottom-left, both at z -1 in front of the quad.
		tickButton.localPosition = new Vector3 (displayQuad.localScale.x * 0.5f - 0.05f, -displayQuad.localScale.y * 0.5f + 0.05f, -1f);
		crossButton.localPosition = new Vector3(-displayQuad.localScale.x * 0.5f + 0.05f, -displayQuad.localScale.y * 0.5f + 0.05f, -1f);

		CALVAVEX_CrossPromotion.Instance.OpenBanner ();
	}

	//--------------------------------------------------------

	public static System.Action<bool> CrossPromotionPanelActive = null;
	public static Func<bool> CrossPromotionPanelAllowedToOpen = null;

	private void OpenBanner()
	{
		// Guards against a second open while the panel is already active.
		if(Container.activeSelf) return;
		// Pauses the game; DestroyBanner sets timeScale back to 1.
		Time.timeScale = 0f;

		cam.enabled = true;
		Container.SetActive (true);

		if(CrossPromotionPanelActive!=null)
		{
			CrossPromotionPanelActive(true);
		}

		IsBannerOpen = true;
		fading = true;
		fadeIn = true;
	}

	//--------------------------------------------------------

	public void CloseBanner()
	{
		// The view time is written at the start of the fade-out, not when it ends.
		StoreWasViewed ();
		IsBannerOpen = false;

		fading = true;
		fadeIn = false;
	}

	//--------------------------------------------------------

	private static void DestroyBanner()
	{
		IsBannerOpen = false;
		// Always restores timeScale to 1, whatever it was before the banner opened.
		Time.timeScale = 1f;
		
		if(Instance!=null)
		{
			if (Instance.bannerTexture != null)
			{
				// The downloaded texture is destroyed so each banner frees its image.
				Destroy (Instance.bannerTexture);
			}
			Instance.Container.gameObject.SetActive (false);
			Instance.cam.enabled = false;
			
			if(CrossPromotionPanelActive!=null)
			{
				CrossPromotionPanelActive(false);
			}
		}
	}

	//--------------------------------------------------------

	public static void Abort()
	{
		// Does nothing unless a banner is showing.
		if(Instance == null || !IsBannerOpen)
		{
			return;
		}
		
		if(CALVAVEXWrappersCore.LogLevel >= LogLevel.All)
		{
			Debug.Log("CALVAVEX Cross Promotion: Cross promotion aborted");
		}

		// Stops any running download before the fade-out begins.
		Instance.StopAllCoroutines ();
		Instance.CloseBanner ();
	}
	
	//--------------------------------------------------------
	
	public void GoToLink()
	{
		// A tracking request is started only when a tracking URL is set, before the link opens.
		if(!string.IsNullOrEmpty(trackingURL))
		{
			WWW wwwTracking = new WWW (trackingURL);
		}
		Application.OpenURL (linkURL);
	}
	private  void OnApplicationFocus( bool focussed )
	{
		if(!focussed)
		{
			// Records the time focus was lost; the next focus gain measures the gap from this
			// value.
			appLostFocusTime = DateTime.UtcNow;
			return;
		}
		
		//Adding a check to reduce immediate appearance of cross promotions.
		if((DateTime.UtcNow - appLostFocusTime).TotalMinutes > 0.5)
		{
			float tempCooldownRemaining = 0f;
			if(IsPastCooldown(out tempCooldownRemaining))
			{
				// With no allow callback assigned, regaining focus never opens a banner.
				if(CrossPromotionPanelAllowedToOpen!=null && CrossPromotionPanelAllowedToOpen())
				{
					CreateCrossPromotion();
				}
			}	
		}
	}
	
	//--------------------------------------------------------
}
