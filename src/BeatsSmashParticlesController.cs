/*
 * Plays a cube-destruction particle burst at a given local position, red or blue. Each colour has
 * two particle systems, so two bursts can overlap, and a request that comes while both are still
 * emitting is dropped. Callers reach the component through the static instance set in Start.
 */
using UnityEngine;

public class BeatsSmashParticlesController : MonoBehaviour {
    public static BeatsSmashParticlesController instance;
    /// <summary>
    /// Each array needs at least two systems, because indices 0 and 1 are read.
    /// </summary>
    [SerializeField] ParticleSystem[] RedCubeDestructionParticles;
    [SerializeField] ParticleSystem[] BlueCubeDestructionParticles;
	
    // Use this for initialization
	void Start () {
        // Assigned in Start, so a call made before the first Start finds instance still null.
        instance = this;	
	}

    public void PlayBlueDestructionParticle(Vector3 position)
	{
        // Slot 0 is preferred, and slot 1 is used only while slot 0 is still emitting.
        if(BlueCubeDestructionParticles[0].isEmitting)
		{
            if (!BlueCubeDestructionParticles[1].isEmitting)
			{
                BlueCubeDestructionParticles[1].transform.localPosition = position;
                // Simulate(0) with its default restart resets the system to time zero, so the
                // burst starts fresh at the new position.
                BlueCubeDestructionParticles[1].Simulate(0.0f);
                BlueCubeDestructionParticles[1].Play();
            }
        }

		else
		{
            BlueCubeDestructionParticles[0].transform.localPosition = position;
            BlueCubeDestructionParticles[0].Simulate(0.0f);
            BlueCubeDestructionParticles[0].Play();
        }

	}

    public void PlayRedDestructionParticle(Vector3 position)
    {
        if (RedCubeDestructionParticles[0].isEmitting)
        {
            if (!RedCubeDestructionParticles[1].isEmitting)
            {
                RedCubeDestructionParticles[1].transform.localPosition = position;
                RedCubeDestructionParticles[1].Simulate(0.0f);
                RedCubeDestructionParticles[1].Play();
            }
        }

        else
        {
            RedCubeDestructionParticles[0].transform.localPosition = position;
            RedCubeDestructionParticles[0].Simulate(0.0f);
            RedCubeDestructionParticles[0].Play();
        }

    }
}
