/*
 * Calls removeall_rewardevent before subscribing increasetext to videocomplete, then shows the
 * video; each completion event adds 500 to a counter shown in Rewardtext.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedVideoCaller : MonoBehaviour
{
    public Text Rewardtext;
    private int rewardamount;

    void Start()
    {

    }

    public void showvideo()
    {
        MainAdsManagerController.instance.removeall_rewardevent();
        MainAdsManagerController.videocomplete += increasetext;
        MainAdsManagerController.instance.show_AD_Video();
    }

    private void increasetext(object sender, System.EventArgs e)
    {
        rewardamount = rewardamount + 500;
        Rewardtext.text = rewardamount.ToString();
    }
}
