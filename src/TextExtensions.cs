using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public static class TextExtensions {

    /// <summary>
    /// Changes alpha in 10 steps, each waiting duration / 10. The last step sets to, so a fade from
    /// 0 to 1 ends at 1.
    /// </summary>
    public static IEnumerator ShowCorotine(this Text text, float duration, float from, float to) {
        int step = 10;
        for (int i = 0; i < step; i++) {
            float alpha = Mathf.Lerp(from, to, (i + 1) / (float)step);
            SetAlpha(text, alpha);
            yield return new WaitForSeconds(duration / step);
        }
    }

    private static void SetAlpha(Text text, float alpha) {
        Color color = text.color;
        text.color = new Color(color.r, color.g, color.b, alpha);
    }
}
