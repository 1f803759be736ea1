using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Exposes three Inspector flags; its Start and Update run no logic.
/// </summary>
public class checknetwork : MonoBehaviour
{
    public bool check = false;
    public bool load, show;
    // Start is called before the first frame update
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}
