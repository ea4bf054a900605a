/*
 * After a delay, slides a UI Text by moving its anchors from fromRect to toRect in 10 steps, each
 * waiting duration / 10. Inside the loop t runs only 0 to 0.9. The assignments after the loop then
 * place it exactly on toRect.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Text))]
public class MovingText : MonoBehaviour {

    [SerializeField] float delay;
    [SerializeField] float duration;
    [SerializeField] Rect toRect;
    [SerializeField] Rect fromRect;

    IEnumerator Start() {
        yield return new WaitForSeconds(delay);

        // The cast yields null if the object has no RectTransform.
        var rectTransform = transform as RectTransform;

        int stepCount = 10;
        for (int i = 0; i < stepCount; i++) {
            float t = i / (float)stepCount;
            rectTransform.anchorMin = Vector2.Lerp(fromRect.min, toRect.min, t);
            rectTransform.anchorMax = Vector2.Lerp(fromRect.max, toRect.max, t);
            yield return new WaitForSeconds(duration / stepCount);
        }

        rectTransform.anchorMin = toRect.min;
        rectTransform.anchorMax = toRect.max;
    }
}
