/*
 * Plays the result sequence: PlayResultEffect stores a callback, moves the particle system onto
 * the Player and starts ShowCorotine. That coroutine fades the whiteOut image in, hides the
 * particles, fades the image out and, after a long pause, invokes the callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResultEffect : MonoBehaviour {

    [SerializeField]
    private Image whiteOut;

    [SerializeField]
    private ParticleSystem particleSystem;

    Action callback;

    public void PlayResultEffect (Action callback)
    {
        this.callback = callback;
        var playerPoint = FindObjectOfType<Player>().transform.position;
        particleSystem.transform.position = new Vector3(playerPoint.x, playerPoint.y, playerPoint.z-1f);
        this.particleSystem.Play();
        StartCoroutine(ShowCorotine());    
    }

    IEnumerator ShowCorotine() {
        var step = 10;
        for (int i = 0; i < step; i++) {
            // Alpha climbs 0.1, 0.2 … 1.0 over ten 0.1-second steps, about one second in all.
            SetWhiteOutAlpha((i+1 )/ (float)step);
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.2f);
        this.particleSystem.gameObject.SetActive(false);

        // Fade-out lowers alpha 0.9, 0.8 … 0.0, ending fully clear.
        for (int i = 0; i < step; i++) {
            SetWhiteOutAlpha(1f - ((i + 1) / (float)step));
            yield return new WaitForSeconds(0.08f);
        }

        // With this wait the whole sequence lasts about 7.5 seconds: 1 + 0.2 + 0.8 + 5.5.
        yield return new WaitForSeconds(5.5f);

        callback();
    }

    private void SetWhiteOutAlpha(float alpha) {
        Color c = whiteOut.color;
        whiteOut.color = new Color(c.r,c.g,c.b, alpha);
    }
}
