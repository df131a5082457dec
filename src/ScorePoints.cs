/*
 * Keeps a points balance in PlayerPrefs under the "Points" key, shows it in optional UI texts, and
 * adds 200 points for each Unity rewarded ad watched to the end. Start sets the static Instance
 * and seeds the balance. EarnPoints shows an ad whose result goes to AdResult, which adds points,
 * shows a reward panel and hides it one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class ScorePoints : MonoBehaviour
{
    public static ScorePoints Instance;
    public Text PointsText;
    public GameObject ScorePanel;
    public GameObject RewardedPointsPanel;
    public GameObject EarnPointsObj;
    public Text MainMenuPointText;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        // GetFloat returns 0 for a missing key, so a first run starts at 200, and so does any
        // later run where the balance has fallen to exactly 0.
        if (PlayerPrefs.GetFloat("Points") == 0)
        {
            PlayerPrefs.SetFloat("Points", 200);
        }
        if (PointsText)
        {
            PointsText.text = PlayerPrefs.GetFloat("Points").ToString();
        }
        if (MainMenuPointText)
        {
            MainMenuPointText.text = PlayerPrefs.GetFloat("Points").ToString();
        }
    }
    public GameObject AdsNotAvailablePanel;
    public void AdsNotAvailablePanelDeactivate()
    {
        AdsNotAvailablePanel.gameObject.SetActive(false);
    }
    public void DeactivePanel()
    {
        print("Deactive Panel");
        ScorePanel.gameObject.SetActive(false);
    }
    public void EarnPoints()
    {
        // Tries the "rewardedVideo" placement first and falls back to the default placement. The
        // points come in AdResult, once the ad has been watched to the end.
        if (Advertisement.IsReady("rewardedVideo") || Advertisement.IsReady())
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = AdResult });
            }

            else if (Advertisement.IsReady())
            {
                Advertisement.Show(new ShowOptions { resultCallback = AdResult });
            }
            // The score panel is hidden as soon as an ad is shown, before its result arrives in
            // AdResult.
            if (ScorePanel.activeInHierarchy)
            {
                ScorePanel.gameObject.SetActive(false);
            }
        }
        else
        {
            AdsNotAvailablePanel.gameObject.SetActive(true);
            EarnPointsObj.gameObject.SetActive(false);
        }
    }

    void AdResult(ShowResult result)
    {
        // A skipped or failed ad earns nothing.
        if (result != ShowResult.Finished)
        {
            return;
        }
        PlayerPrefs.SetFloat("Points", PlayerPrefs.GetFloat("Points") + 200);
        PointsText.text = PlayerPrefs.GetFloat("Points").ToString();
        RewardedPointsPanel.gameObject.SetActive(true);
        // Invoke finds the method by its name as a string, so renaming DeactiveRewardedPoints
        // would leave the reward panel showing.
        Invoke("DeactiveRewardedPoints", 1f);
    }

    void DeactiveRewardedPoints()
    {
        RewardedPointsPanel.gameObject.SetActive(false);
    }
}
