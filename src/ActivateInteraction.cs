/*
 * Keeps the first child object of two ad buttons in step with ad availability, checked every frame
 * through the AdsManager singleton. adbtn[0] follows the AdMob interstitial and the iswaitA flag,
 * and adbtn[1] follows the Unity rewarded video and the iswait flag. While a flag is set, a
 * coroutine shows that child for a fixed realtime span, then hides it and clears the flag so the
 * availability check takes over again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivateInteraction : MonoBehaviour {
    /// <summary>
    /// Needs at least two entries, and each entry needs a child at index 0.
    /// </summary>
    public GameObject[] adbtn;
    public float delay = 10f;

    void Update()
    {
        // The child is hidden when an interstitial is loaded and shown when none is.
        if (!AdsManager.iswaitA)
        {
            if (AdsManager.defaultManager.AdmobAvailable())
            {
                
                adbtn[0].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                adbtn[0].transform.GetChild(0).gameObject.SetActive(true);
            }

        }
        else
        {
            StartCoroutine(DelayA());
        }
        // Same rule for adbtn[1], driven by the Unity "rewardedVideo" placement.
        if (!AdsManager.iswait)
        {
            if (AdsManager.defaultManager.rewardedVideoAvailable())
            {
                
                adbtn[1].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                adbtn[1].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        else
        {
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        adbtn[1].transform.GetChild(0).gameObject.SetActive(true);
        // A realtime wait keeps the count going even when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(60);
        adbtn[1].transform.GetChild(0).gameObject.SetActive(false);
        AdsManager.iswait = false;
    }
    IEnumerator DelayA()
    {
        adbtn[0].transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(30);
        adbtn[0].transform.GetChild(0).gameObject.SetActive(false);
        AdsManager.iswaitA = false;
    }
}
