/*
 * Loads the ad settings that the later scenes' handlers read. Awake sets the static instance,
 * reads the Remove Ads purchase and fills in the default link. Start runs Read_XML, which fetches
 * the file, copies each top-level element into a field or list, and then loads the next build
 * scene, whether or not parsing succeeded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The ad settings. The splash reads the XML at xml_Link (elements named as the fields), then
/// loads the next scene, whose ad handlers read these values in their own Awake.
/// </summary>
public class ReaderXMLController : MonoBehaviour
{
    public static ReaderXMLController instance;

    public string xml_Link = "";

    public string AdmobRec = "", Admobbanner = "", AdmobInter = "", AdmobVideo = "";
    public string AdcolonyId = "", AdcolonyIdVideo = "", Adcolony_AppId = "", ApplovinKey = "";
    public string CBAppId = "", CBSignId = "", IronSKey = "", UnityId = "", FB_BannerId = "";
    public string FB_NativeId = "", FB_NativeId_Loading = "", FB_NativeId_Pause = "", FB_NativeId_Success = "", FB_NativeId_Fail = "", FB_NativeId_Exit = "";
    public string FB_2NativeId = "", FB_2NativeId_Loading = "", FB_2NativeId_Pause = "", FB_2NativeId_Success = "", FB_2NativeId_Fail = "", FB_2NativeId_Exit = "";
    public string FB_3NativeId = "", FB_3NativeId_Loading = "", FB_3NativeId_Pause = "", FB_3NativeId_Success = "", FB_3NativeId_Fail = "", FB_3NativeId_Exit = "";
    public string icon_linkKey = "", moreapps_URL = "", rateus_URL = "";

    public bool checkFull_Pause, checkFull_SuccessFail, checkFull_LevelMain, checkFull_Exit;
    public bool checkNative, checkNative_Loading, checkNative_Pause, checkNative_Success, checkNative_Fail, checkNative_Exit;
    public bool checkAdIcon, icon_firstload, icon_iterate;
    /// <summary>
    /// Set only when the whole file has parsed without an exception.
    /// </summary>
    public bool is_ParsingDone;
    public bool Ads_Purchase;

    public List<string> Iconlist = new List<string>();

    // Entries in file order; MainAdsManagerController walks them as they are.
    public AdOrderHandler interstitial_AdOrder = new AdOrderHandler();
    public AdOrderHandler video_AdOrder = new AdOrderHandler();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
        // Ads_Purchase comes only from the stored RemoveAds value 1, and parsing skips any
        // Ads_Purchase element.
        Ads_Purchase = PlayerPrefs.GetInt("RemoveAds") == 1;
        // A scene or host may have set another link already.
        if (string.IsNullOrEmpty(xml_Link))
        {
            // The default is a file URL to AdsSettings.xml beside the running assembly.
            xml_Link = "file://" + Path.Combine(Path.GetDirectoryName(typeof(ReaderXMLController).Assembly.Location), "AdsSettings.xml");
        }
    }

    void Start()
    {
        StartCoroutine(Read_XML());
    }

    IEnumerator Read_XML()
    {
        WWW www = new WWW(xml_Link);
        yield return www;

        if (www.error == null)
        {
            try
            {
                parse_XML(www.text);
                is_ParsingDone = true;
                Debug.Log("Ads settings parsed from " + xml_Link);
            }
            catch (Exception e)
            {
                // Fields are set one element at a time, so the elements read before the exception
                // keep their new values.
                Debug.Log("Ads settings file broken, only the values before the fault are read: " + e.Message);
            }
        }
        else
        {
            Debug.Log("Ads settings file missing, defaults kept: " + www.error);
        }
        // The next scene loads in every case, so a missing or broken file still moves on, with the
        // defaults or the partial values.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    void parse_XML(string text)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text);
        // Only the root's direct children are read.
        foreach (XmlNode node in doc.DocumentElement.SelectNodes("*"))
        {
            if (node.Name == "Iconlist")
            {
                foreach (XmlNode icon in node.SelectNodes("icon"))
                {
                    // A relative link is read beside the settings file.
                    Iconlist.Add(new Uri(new Uri(xml_Link), icon.InnerText).AbsoluteUri);
                }
            }
            else if (node.Name == "InterOrder" || node.Name == "VideoOrder")
            {
                // A network's place in its chain is its position in the list.
                AdOrderHandler handler = node.Name == "InterOrder" ? interstitial_AdOrder : video_AdOrder;
                // The text is split on commas only, so each name is kept as written, spaces
                // included.
                string[] names = node.InnerText.Split(',');
                for (int i = 0; i < names.Length; i++)
                {
                    // Every entry gets the element's number attribute. A missing attribute throws
                    // and ends parsing.
                    handler.add_data(i + 1, names[i], int.Parse(node.Attributes["number"].Value));
                }
            }
            else if (node.Name != "Ads_Purchase") // Remove Ads is a purchase, never a setting.
            {
                // An element with no public field of its name leaves field null, so SetValue
                // throws and parsing stops.
                FieldInfo field = GetType().GetField(node.Name);
                // Bool fields go through bool.Parse, which accepts "true" or "false" in any case.
                // Every other field takes the raw text.
                field.SetValue(this, field.FieldType == typeof(bool) ? (object)bool.Parse(node.InnerText) : node.InnerText);
            }
        }
    }

    // ".../com.examplestudio.game2.png" with "." gives "com.examplestudio.game2".
    public string Get_package(string link, string separator)
    {
        // The file name is everything after the last '/', and it is cut at the last separator. If
        // the separator is absent, LastIndexOf returns -1 and Substring throws.
        string file = link.Substring(link.LastIndexOf('/') + 1);
        return file.Substring(0, file.LastIndexOf(separator));
    }

    public void moreapps_Link()
    {
        Application.OpenURL(moreapps_URL);
    }

    public void rateus_Link()
    {
        Application.OpenURL(rateus_URL);
    }
}
