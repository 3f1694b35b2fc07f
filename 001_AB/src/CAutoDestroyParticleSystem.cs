/*
 * Counts down the longest particle duration in an effect plus one second, then asks the effect
 * manager to destroy that effect's handle.
 */
using UnityEngine;

public class CAutoDestroyParticleSystem : MonoBehaviour
{
	public EFF_HANDLE effHandle { private get; set; }

	const float AUTO_DESTROY_EXTRA_WAIT = 1f;
	float maxDuration = 0;

	// Use this for initialization
	void Start ()
	{
		// effHandle must be set before Start runs; CreateEffectData assigns it right after
		// AddComponent.
		foreach( ParticleSystem	particle in effHandle.particleSystemList ){
			if( maxDuration < particle.duration ){
				maxDuration = particle.duration;
			}
		}

		maxDuration++;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		maxDuration -= Time.deltaTime;

		if (maxDuration <= 0.0f) {
			CEffectManager.Instance.DestroyEffect(effHandle);
		}
	}
}
