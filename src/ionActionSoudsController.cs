/*
 * Each method plays one fixed entry (0 to 3) from AudioManager's selection or action sound arrays.
 * Both arrays play through one secondary AudioSource, so a new call cuts off any sound still
 * playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ionActionSoudsController : MonoBehaviour
{

   public void PlaySelectionSound1()
    {
        AudioManager.instance.playPlayerSelectionSound(0);

    }
    public void PlaySelectionSound2()
    {
        AudioManager.instance.playPlayerSelectionSound(1);

    }
    public void PlaySelectionSound3()
    {
        AudioManager.instance.playPlayerSelectionSound(2);

    }
    public void PlaySelectionSound4()
    {
        AudioManager.instance.playPlayerSelectionSound(3);

    }

    /// <summary>
    /// The action sounds use a separate array, so index 0 here differs from PlaySelectionSound1.
    /// </summary>
    public void PlayActionSound1()
    {
        AudioManager.instance.playPlayerActionSound(0);

    }
    public void PlayActionSound2()
    {
        AudioManager.instance.playPlayerActionSound(1);

    }
    public void PlayActionSound3()
    {
        AudioManager.instance.playPlayerActionSound(2);

    }
    public void PlayActionSound4()
    {
        AudioManager.instance.playPlayerActionSound(3);

    }





}
