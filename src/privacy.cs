/*
 * Swaps the cani object for dani, and if the toggle was on at that moment, saves an "ischawal"
 * flag so Start repeats the swap on later launches.
 */
using UnityEngine;
using UnityEngine.UI;
public class privacy : MonoBehaviour
{
    private bool togglekey = false;
    public GameObject cani,dani;
    private void Start()
    {
        if (PlayerPrefs.GetInt("ischawal") == 1)
        {
            showcani();
        }
    }
    public void privacypolicy(string link)
    {
        Application.OpenURL(link);
    }

    public void toggleit()
    {
        togglekey = !togglekey;
    }

    public void showcani()
    {

        // The flag is only ever set here, never cleared.
        if (togglekey == true)
        {
            PlayerPrefs.SetInt("ischawal", 1);
        }

        dani.SetActive(true);
        cani.SetActive(false);
    }
    void Update()
    {

    }
}
