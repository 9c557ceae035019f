/*
 * Shows a cross-promotion icon from ReaderXMLController.Iconlist on this object's RawImage and,
 * when a first child exists, cycles further icons through that child. Each image is read from a
 * cached PNG under persistentDataPath, or downloaded and cached there. With a child,
 * CallManageRoutine runs a 5.8-second realtime cycle: the child loads a new icon and is shown
 * after 3 seconds if it loaded. The main image takes the same icon 1.8 seconds later, and one
 * second after that switch_IconController starts the next cycle. Without parsed data, checkAdIcon
 * or list entries, or when Ads_Purchase is set, the object deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class AdIcon_Shower : MonoBehaviour
{

    /// <summary>
    /// Package of the icon on the main image; used for the store link and as part of the cache file
    /// name.
    /// </summary>
    public string temp_addpackage { get; set; }
    public string temp_iconurl { get; set; }

    private string tempChild_addpackage { get; set; }
    private string tempChild_iconurl { get; set; }

    private GameObject adiconchild;

    /// <summary>
    /// True once the child's image has loaded; CallManageRoutine shows the child and copies its
    /// icon to the main image only while this holds.
    /// </summary>
    private bool is_childimage;
    /// <summary>
    /// Counts calls to switch_IconController that found no loaded child image; it goes 0 to 1 to 2,
    /// and the next such call resets it and starts a new cycle when a child exists.
    /// </summary>
    private int loopturn;

    /// <summary>
    /// Once set false because the object has no child, nothing sets it true again, and only the
    /// main image is loaded.
    /// </summary>
    public bool AdiconSwitch = true;


    private void OnEnable()
    {
        // Runs before the checks on purpose. Every re-enable counts as a turn, or starts the next
        // icon when the child already holds one; an icon that then shows runs its own cycle instead.
        switch_IconController();

        if (GetComponent(typeof(RawImage)) != null)
        {
            GetComponent<RawImage>().enabled = false;
        }

        if (ReaderXMLController.instance != null)
        {
            if (ReaderXMLController.instance.Ads_Purchase)
            {
                gameObject.SetActive(false);
                return;
            }


            // Iconlist must be non-empty before icon_Controller, which indexes into it.
            if (ReaderXMLController.instance.is_ParsingDone && ReaderXMLController.instance.checkAdIcon && ReaderXMLController.instance.Iconlist.Count > 0)
            {
                icon_Controller();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        { 
            gameObject.SetActive(false);
        }
    }


    private void icon_Controller()
    {
        if (AdiconSwitch)
        {
            if (gameObject.transform.childCount > 0)
            {
                adiconchild = gameObject.transform.GetChild(0).gameObject;
            }
            else { AdiconSwitch = false; }
        }

        // With icon_iterate a random entry is shown on each enable, otherwise the first entry;
        // with icon_firstload false nothing is loaded and the RawImage stays disabled.
        if (ReaderXMLController.instance.icon_firstload && ReaderXMLController.instance.icon_iterate)
        {
            if (ReaderXMLController.instance.Iconlist.Count > 0)
            {
                temp_iconurl = ReaderXMLController.instance.Iconlist[Random.Range(0, ReaderXMLController.instance.Iconlist.Count)];
                temp_addpackage = ReaderXMLController.instance.Get_package(temp_iconurl, ".");
                loadicons();
            }
        }
        else if (ReaderXMLController.instance.icon_firstload)
        {
            temp_iconurl = ReaderXMLController.instance.Iconlist[0];
            temp_addpackage = ReaderXMLController.instance.Get_package(temp_iconurl, ".");
            StartCoroutine(LoadSave_Icon_Routine());
            loadicons();
        }
    }

    private void loadicons()
    {
        if (AdiconSwitch)
        {
            // A cycle that switch_IconController started on this enable gives way to this one.
            StopAllCoroutines();
            tempChild_iconurl = temp_iconurl;
            tempChild_addpackage = temp_addpackage;
            StartCoroutine(LoadSave_Icon_Routine());
            StartCoroutine(ChildObj_LoadSave_Icon_Routine());
            StartCoroutine(CallManageRoutine());
        }
        else
        {
            StartCoroutine(LoadSave_Icon_Routine());
        }
    }

    public void on_Icon_Click()
    {
        // Opens the store page for temp_addpackage, which CallManageRoutine updates whenever the
        // main image takes the child's icon.
        Application.OpenURL("market://details?id=" + temp_addpackage);
    }

    public void OnCrossbtn()
    {
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            // Deactivation stops this object's coroutines; On_nowObject reactivates it after 10
            // seconds, which runs OnEnable and picks an icon again.
            Invoke("On_nowObject", 10f);
        }
    }

    private void On_nowObject()
    {
        gameObject.SetActive(true);
    }



    private void loadnextimage()
    {
        is_childimage = false;
        string tempurl = tempChild_iconurl;

        // Up to five random picks try to differ from the current child icon; with a single list
        // entry, or five repeats, the same icon is kept.
        for(int i = 0; i < 5; i++)
        {
            tempChild_iconurl = ReaderXMLController.instance.Iconlist[Random.Range(0, ReaderXMLController.instance.Iconlist.Count)];
            if(tempurl != tempChild_iconurl)
            {
                break;
            }
        }
        
        tempChild_addpackage = ReaderXMLController.instance.Get_package(tempChild_iconurl, ".");
        StartCoroutine(ChildObj_LoadSave_Icon_Routine());
        StartCoroutine(CallManageRoutine());
    }


    private void switch_IconController()
    {
        if (is_childimage)
        {
            loopturn = 0;
            loadnextimage();
            
        }
        else if (loopturn > 1 && adiconchild != null)
        {
            // Stops the running cycle before starting another, so two CallManageRoutine loops do
            // not overlap.
            StopAllCoroutines();
            loopturn = 0;
            loadnextimage();
        }
        else
        {
            loopturn++;
        }
    }

    private IEnumerator CallManageRoutine()
    {
        // Realtime waits keep the cycle running while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(3f);
        
        if (is_childimage)
        {
            adiconchild.gameObject.SetActive(true);
        }
        
        yield return new WaitForSecondsRealtime(1.8f);
        
        if (is_childimage)
        {
            // Copying the child icon into these fields also changes the package that on_Icon_Click
            // opens.
            temp_iconurl = tempChild_iconurl;
            temp_addpackage = tempChild_addpackage;
            StartCoroutine(LoadSave_Icon_Routine());
        }
        
        yield return new WaitForSecondsRealtime(1f);
        switch_IconController();
    }

    private IEnumerator LoadSave_Icon_Routine()
    {
        Texture2D tex = new Texture2D(250, 250);

        // The cache key is the package plus icon_linkKey, not the URL, so a file cached for that
        // pair is reused even if the URL changes.
        if (File.Exists(Application.persistentDataPath + "/" + temp_addpackage + ReaderXMLController.instance.icon_linkKey + ".png"))
        {
            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + temp_addpackage + ReaderXMLController.instance.icon_linkKey + ".png");
            tex.LoadImage(bytes);
            
            if(GetComponent(typeof(RawImage)) != null)
            {
                GetComponent<RawImage>().enabled = true;
                Destroy(GetComponent<RawImage>().texture);
                GetComponent<RawImage>().texture = tex;
            }
        }
        else
        {
            WWW www = new WWW(temp_iconurl);

            yield return www;

            // On a download error the whole object is deactivated, which also stops its
            // coroutines.
            if (www.error != null)
            {
                Debug.Log("icon not find");
                gameObject.SetActive(false);
            }
            else
            {
                tex.LoadImage(www.bytes);
               
                if (GetComponent(typeof(RawImage)) != null)
                {
                    GetComponent<RawImage>().enabled = true;
                    Destroy(GetComponent<RawImage>().texture);
                    GetComponent<RawImage>().texture = tex;
                }
                File.WriteAllBytes(Application.persistentDataPath + "/" + temp_addpackage + ReaderXMLController.instance.icon_linkKey + ".png", www.bytes);
            }
        }
    }

    private IEnumerator ChildObj_LoadSave_Icon_Routine()
    {
        Texture2D tex = new Texture2D(250, 250);

        if (File.Exists(Application.persistentDataPath + "/" + tempChild_addpackage + ReaderXMLController.instance.icon_linkKey + ".png"))
        {
            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + tempChild_addpackage + ReaderXMLController.instance.icon_linkKey + ".png");
            tex.LoadImage(bytes);

            if (adiconchild.GetComponent(typeof(RawImage)) != null)
            {
                adiconchild.GetComponent<RawImage>().enabled = true;
                Destroy(adiconchild.GetComponent<RawImage>().texture);
                adiconchild.GetComponent<RawImage>().texture = tex;
            }
            // The cached branch has no yield, so is_childimage is already true when StartCoroutine
            // returns.
            is_childimage = true;
        }
        else
        {
            WWW www = new WWW(tempChild_iconurl);

            yield return www;

            if (www.error != null)
            {
                Debug.Log("icon not find");
                // Only the child is hidden; is_childimage false keeps CallManageRoutine from
                // showing it or copying its icon.
                adiconchild.gameObject.SetActive(false);
                is_childimage = false;
            }
            else
            {
                tex.LoadImage(www.bytes);

                if (adiconchild.GetComponent(typeof(RawImage)) != null)
                {
                    adiconchild.GetComponent<RawImage>().enabled = true;
                    Destroy(adiconchild.GetComponent<RawImage>().texture);
                    adiconchild.GetComponent<RawImage>().texture = tex;
                }
                File.WriteAllBytes(Application.persistentDataPath + "/" + tempChild_addpackage + ReaderXMLController.instance.icon_linkKey + ".png", www.bytes);
                is_childimage = true;
            }
        }
    }
}
