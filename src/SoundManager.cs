/*
 * Creates three AudioSources on this object in Awake, each loaded from Resources with one clip,
 * and plays them on request. One is for collecting, and the others are for a successful or a
 * failed result.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	AudioSource collectSE, resultSuccessSE, resultFailSE;

	void Awake()
	{
		collectSE = gameObject.AddComponent<AudioSource>();
		// Kept off so the sources stay silent until a Play method is called.
		collectSE.playOnAwake = false;
		collectSE.clip = Resources.Load<AudioClip>("Sound/se_maoudamashii_system35");

		resultSuccessSE = gameObject.AddComponent<AudioSource>();
		resultSuccessSE.playOnAwake = false;
		resultSuccessSE.clip = Resources.Load<AudioClip>("Sound/se_maoudamashii_effect11");

		resultFailSE = gameObject.AddComponent<AudioSource>();
		resultFailSE.playOnAwake = false;
		resultFailSE.clip = Resources.Load<AudioClip>("Sound/se_maoudamashii_effect12");
	}

	public void PlayCollectSound()
	{
		collectSE.Play();
	}

	public void PlayResultSound(bool success)
	{
		if (success)
            resultSuccessSE.Play();
		else
            resultFailSE.Play();
	}
}
