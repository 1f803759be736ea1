using UnityEngine;

public class RandomColorGenrator : MonoBehaviour
{

    public static RandomColorGenrator instance; // Create RandomColorGenrator singlton Instance.


    [Header("Colors")]
    [SerializeField]
    private Color[] colorsList;


    private void Start()
    {
        if(instance == null)
        {
            instance = this;  // this object is now RandomColorGenrator singlton.
                

        }

    }
    public Color GetRandomeColor()
    {
        // Int Range excludes the top, so any entry can come back. An empty colorsList throws.
        return colorsList[Random.Range(0, colorsList.Length)];  // get random element from colorslist.
    }
}
