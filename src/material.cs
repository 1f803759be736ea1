using UnityEngine;
using UnityEngine.UI;

public class material : MonoBehaviour
{
    public Texture[] txt;
    public Material mat;
    // Start is called before the first frame update
    void Start()
    {
        // Index saved under "mat", or 0 when nothing was saved. It must be below txt.Length.
        mat.mainTexture = txt[PlayerPrefs.GetInt("mat")];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
