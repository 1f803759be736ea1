/*
 * Destroys this component's whole GameObject, not just the component itself.
 */
using UnityEngine;

public class DestroyGenratedRing : MonoBehaviour {
	
	public void DestroyGameObject()
    {
        Destroy(gameObject);
    }
}
