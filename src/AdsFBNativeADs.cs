 /*
  * Fills a UI panel with an Audience Network native ad for one placement, or shows fallbacks
  * instead. Each enable hides the ad widgets. Unless ads are purchased, it then either loads a
  * native ad or uses a fallback: the AdMob medium rectangle from Adscaller, or the local Adicon
  * and NativeBaner objects. A failed load retries with the placement's second and then third ID,
  * which get_fbid picks from firstIDcheck and secondIDcheck. The widgets appear once the media has
  * downloaded. Disable and destroy dispose the ad and hide the fallbacks, and dispose_check keeps
  * Dispose to one call per ad.
  */
 using UnityEngine;
 using UnityEngine.UI;
 using UnityEngine.SceneManagement;
 using AudienceNetwork;
[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
public class AdsFBNativeADs : MonoBehaviour {


	/// <summary>
	/// Holds the current ad. Each LoadAd replaces it, after first disposing the previous one if
	/// that has not been disposed yet.
	/// </summary>
	private NativeAd nativeAd;

    [Header("Text:")]
    public Text advertiserName;
    public Text socialContext;
    public Text body;
    public Text sponsored;

    [Header("Images:")]
    public GameObject mediaView;
    public GameObject iconImage;

    [Header("Buttons:")]
    public Button callToActionButton;

    [Header("Ad Choices:")]
    public AdChoices adChoices;


    /// <summary>
    /// Sets which ReaderXMLController flag decides between native ad and fallback in OnEnable, and
    /// which group of three IDs get_fbid returns from.
    /// </summary>
    public NAd_Placement nAd_Place;
     /// <summary>
     /// These fallback objects are shown when the native ad is skipped or all three IDs fail.
     /// NativeBaner is only switched on when Adicon is also assigned.
     /// </summary>
     public GameObject Adicon;
   public GameObject NativeBaner;

   /// <summary>
   /// With secondIDcheck, this picks the placement ID: both false gives the first ID, only this one
   /// true gives the second, and both true give the third. OnEnable resets both, so every enable
   /// starts again at the first ID.
   /// </summary>
   public bool firstIDcheck { get; set; }
    public bool secondIDcheck { get; set; }
    /// <summary>
    /// True only while an ad that is not yet disposed is held, from its creation; it guards every
    /// Dispose so the same ad is never disposed twice.
    /// </summary>
    bool dispose_check;
    /// <summary>
    /// This is true from OnEnable to OnDisable. If an impression is logged after the panel was
    /// disabled, the ad is disposed right away.
    /// </summary>
    bool check_isActive;

    void OnEnable()
    {
        check_isActive = true;
        // The widgets are hidden before the Ads_Purchase check, so a purchased panel stays empty.
        off_nativeobj();
        if(ReaderXMLController.instance.Ads_Purchase)return;
        firstIDcheck = false;
        secondIDcheck = false;
        if (SceneManager.GetActiveScene().buildIndex <= 1 && nAd_Place == NAd_Placement.NativeMain && !ReaderXMLController.instance.checkNative)
        {
            LoadAd();
        }
        else if (ReaderXMLController.instance != null)
        {
            // When the placement's own check flag is set, the native ad is skipped and a fallback
            // is used; when it is clear, a native ad is loaded.
            if ((ReaderXMLController.instance.checkNative && nAd_Place == NAd_Placement.NativeMain) ||
           (ReaderXMLController.instance.checkNative_Loading && nAd_Place == NAd_Placement.Loading) ||
           (ReaderXMLController.instance.checkNative_Pause && nAd_Place == NAd_Placement.Pause) ||
           (ReaderXMLController.instance.checkNative_Success && nAd_Place == NAd_Placement.Success) ||
           (ReaderXMLController.instance.checkNative_Fail && nAd_Place == NAd_Placement.Fail) ||
           (ReaderXMLController.instance.checkNative_Exit && nAd_Place == NAd_Placement.Exit))
            {
                if (Adscaller.instance != null)
                {
                    // A rectangle that has already loaded is shown, and nothing else. Otherwise a
                    // rectangle is requested, and the local icon objects fill the space in the
                    // meantime.
                    if (Adscaller.instance.checkisrectangle)
                    {
                        Adscaller.instance.show_admob_mediumrectangle();
                        return;
                    }
                    else
                    {
                        Adscaller.instance.request_admob_mediumrectangle();
                    }
                }
                if (Adicon)
                {
                    Adicon.SetActive(true);
                    if (NativeBaner)
                        NativeBaner.SetActive(true);
                }
            }
            else
            {
                LoadAd();
            }
        }
        else
        {
            LoadAd();
        }


    }

    void OnDestroy()
    {
        if (Adscaller.instance != null)
        {
            if (Adscaller.instance.checkisrectangle)
            {
                Adscaller.instance.hide_admob_mediumrectangle();
            }
        }
        // nativeAd as a bool is the SDK's object validity test, not a plain null check.
        if (nativeAd && dispose_check)
        {
            dispose_check = false;
            nativeAd.Dispose();

        }
        Debug.Log("NativeAdTest was destroyed!");
    }


    public void LoadAd()
    {
            // The previous ad is disposed before it is replaced, unless an earlier disposal
            // already cleared dispose_check.
            if (nativeAd != null && dispose_check)
            {
                dispose_check = false;
                nativeAd.Dispose();
            }
            nativeAd = new NativeAd(get_fbid());
            dispose_check = true;

        nativeAd.RegisterGameObject (this.gameObject);

        // On load, the text fields are filled and the interaction views registered, but the
        // widgets stay hidden until the media download runs onsucess_Event.
        nativeAd.NativeAdDidLoad = delegate {

            nativeAd.RegisterGameObjectsForInteraction ((RectTransform)mediaView.transform, (RectTransform)callToActionButton.transform,(RectTransform)iconImage.transform);

			adChoices.SetAd (nativeAd);

			advertiserName.text = nativeAd.AdvertiserName;
			socialContext.text = nativeAd.SocialContext;
			body.text = nativeAd.Body;
            sponsored.text = nativeAd.SponsoredTranslation;
			callToActionButton.GetComponentInChildren<Text> (true).text = nativeAd.CallToAction;

		};

		nativeAd.NativeAdDidDownloadMedia = delegate {

			Debug.Log ("Native ad media downloaded");

            onsucess_Event();

		};

        // A failure moves on to the next placement ID through onfail_Event, so one enable makes at
        // most three requests before it falls back.
        nativeAd.NativeAdDidFailWithError = delegate (string error) {
            Debug.Log("nativeadfailedwith-"+error);
            onfail_Event();
        };

        nativeAd.NativeAdWillLogImpression = delegate {
            Debug.Log ("impressionlog");
             // If the panel was disabled while the ad was still loading or showing, the impression
             // callback does the disposal that OnDisable could not.
             if (!check_isActive && dispose_check)
            {
                dispose_check = false;
                nativeAd.Dispose();

            }
		};

		nativeAd.NativeAdDidClick = delegate {
        };

		//Initiate a request to load an ad.
		nativeAd.LoadAd();
	}




    /// <summary>
    /// Maps the placement to one of three ID fields in ReaderXMLController. The two flags choose
    /// the group: first, second (FB_2…) or third (FB_3…).
    /// </summary>
    string get_fbid()
    {
        if (!firstIDcheck)
        {
            if(nAd_Place == NAd_Placement.NativeMain)
            {
                return ReaderXMLController.instance.FB_NativeId;
            }
            else if(nAd_Place == NAd_Placement.Loading)
            {
                return ReaderXMLController.instance.FB_NativeId_Loading;
            }
            else if(nAd_Place == NAd_Placement.Pause)
            {
                return ReaderXMLController.instance.FB_NativeId_Pause;
            }
            else if(nAd_Place == NAd_Placement.Success)
            {
                return ReaderXMLController.instance.FB_NativeId_Success;
            }
             else if(nAd_Place == NAd_Placement.Fail)
            {
                return ReaderXMLController.instance.FB_NativeId_Fail;
            }
             else if(nAd_Place == NAd_Placement.Exit)
            {
                return ReaderXMLController.instance.FB_NativeId_Exit;
            }
            else{
                // Only an enum value outside the six named placements gets string.Empty here, and
                // the same holds for the other two groups.
                return string.Empty;
            }



        }
        else if(!secondIDcheck)
        {
            if(nAd_Place == NAd_Placement.NativeMain)
            {
                return ReaderXMLController.instance.FB_2NativeId;
            }
            else if(nAd_Place == NAd_Placement.Loading)
            {
                return ReaderXMLController.instance.FB_2NativeId_Loading;
            }
            else if(nAd_Place == NAd_Placement.Pause)
            {
                return ReaderXMLController.instance.FB_2NativeId_Pause;
            }
            else if(nAd_Place == NAd_Placement.Success)
            {
                return ReaderXMLController.instance.FB_2NativeId_Success;
            }
             else if(nAd_Place == NAd_Placement.Fail)
            {
                return ReaderXMLController.instance.FB_2NativeId_Fail;
            }
             else if(nAd_Place == NAd_Placement.Exit)
            {
                return ReaderXMLController.instance.FB_2NativeId_Exit;
            }
            else{
                return string.Empty;
            }
        }
        else
        {
             if(nAd_Place == NAd_Placement.NativeMain)
            {
                return ReaderXMLController.instance.FB_3NativeId;
            }
            else if(nAd_Place == NAd_Placement.Loading)
            {
                return ReaderXMLController.instance.FB_3NativeId_Loading;
            }
            else if(nAd_Place == NAd_Placement.Pause)
            {
                return ReaderXMLController.instance.FB_3NativeId_Pause;
            }
            else if(nAd_Place == NAd_Placement.Success)
            {
                return ReaderXMLController.instance.FB_3NativeId_Success;
            }
             else if(nAd_Place == NAd_Placement.Fail)
            {
                return ReaderXMLController.instance.FB_3NativeId_Fail;
            }
             else if(nAd_Place == NAd_Placement.Exit)
            {
                return ReaderXMLController.instance.FB_3NativeId_Exit;
            }
            else{
                return string.Empty;
            }
        }
    }

    void onsucess_Event()
    {
        // This sets dispose_check again, so the ad that has just succeeded is disposed later by
        // OnDisable or OnDestroy.
        dispose_check = true;
        if (Adscaller.instance != null)
        {
            if (Adscaller.instance.checkisrectangle)
            {
                Adscaller.instance.hide_admob_mediumrectangle();
            }
        }
        on_nativeobj();
    }

    /// <summary>
    /// Example: the first ID fails, so firstIDcheck becomes true and LoadAd requests the second ID.
    /// If that fails, secondIDcheck becomes true and the third ID is tried. A third failure reaches
    /// the fallback branch.
    /// </summary>
    void onfail_Event()
    {
        if (!firstIDcheck)
        {
            firstIDcheck = true;
            LoadAd();
        }
        else if (!secondIDcheck)
        {
            secondIDcheck = true;
            LoadAd();
        }
        else
        {
            if (Adscaller.instance != null)
            {
                if (Adscaller.instance.checkisrectangle)
                {
                    Adscaller.instance.show_admob_mediumrectangle();
                    return;
                }
                else
                {
                    Adscaller.instance.request_admob_mediumrectangle();
                }
            }
            if (Adicon)
            {
                Adicon.SetActive(true);
                if (NativeBaner)
                    NativeBaner.SetActive(true);
            }
        }
    }

    void off_nativeobj ()
	{
		advertiserName.gameObject.SetActive (false);
		socialContext.gameObject.SetActive (false);
		body.gameObject.SetActive (false);
		mediaView.gameObject.SetActive (false);
		iconImage.gameObject.SetActive (false);
		callToActionButton.gameObject.SetActive (false);
        // Alpha 0 hides the panel background. This needs an Image on the same GameObject, which
        // the RequireComponent attributes do not add.
        gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
    }

    void on_nativeobj()
    {
        advertiserName.gameObject.SetActive(true);
		socialContext.gameObject.SetActive (true);
		body.gameObject.SetActive (true);
		mediaView.gameObject.SetActive (true);
		iconImage.gameObject.SetActive (true);
		callToActionButton.gameObject.SetActive (true);
        // Alpha 100 of 255 leaves the background partly transparent behind the ad.
        gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
    }

    /// <summary>
    /// Each value has its own check flag and its own three placement IDs in ReaderXMLController.
    /// </summary>
    public enum NAd_Placement
    {
        NativeMain,Loading,Pause,Success,Fail,Exit

    }
    void OnDisable()
    {
        // Clearing this first means an impression that arrives later disposes the ad in the
        // callback.
        check_isActive = false;
        if (Adicon)
        {
            Adicon.SetActive(false);
        }
        if (NativeBaner)
        {
            NativeBaner.SetActive(false);
        }
        if (nativeAd && dispose_check)
        {
            dispose_check = false;
            nativeAd.Dispose();

        }
        // The rectangle is hidden only when one has loaded, matching the guard used in OnDestroy.
        if (Adscaller.instance != null)
        {
            if (Adscaller.instance.checkisrectangle)
            {
                Adscaller.instance.hide_admob_mediumrectangle();
            }
        }
    }


}
