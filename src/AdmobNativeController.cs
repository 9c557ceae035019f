/*
 * Keeps Adscaller's medium rectangle in step with this object. Enabling shows it when
 * checkisrectangle is set and otherwise requests one, while disabling or destroying hides it only
 * when the flag is set. Nothing happens when Adscaller.instance is null.
 */
using UnityEngine;

public class AdmobNativeController : MonoBehaviour
{
    private void OnEnable()
    {
        if (Adscaller.instance != null)
        {
            if (Adscaller.instance.checkisrectangle)
            {

                Adscaller.instance.show_admob_mediumrectangle();

            }
            else
            {
                Adscaller.instance.request_admob_mediumrectangle();
            }
        }
    }

    private void OnDestroy()
    {
        if(Adscaller.instance != null)
        {
            if (Adscaller.instance.checkisrectangle)
            {
                Adscaller.instance.hide_admob_mediumrectangle();
            }
        }
    }

    private void OnDisable()
    {
        if (Adscaller.instance != null)
        {
            if (Adscaller.instance.checkisrectangle)
            {
                Adscaller.instance.hide_admob_mediumrectangle();
            }
        }
        
    }
}
