/*
 * Replaces the hidden Player with a result figure chosen from the three power counts and reports
 * whether the top result was reached. The checks run in a fixed order, so the first matching case
 * wins.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultPlayerInstantiater : MonoBehaviour {

    [SerializeField]
    private int clearThreshold;
    [SerializeField]
    private GameObject prefabGod;
    [SerializeField]
    private GameObject prefabAngelRed;
    [SerializeField]
    private GameObject prefabAngelGreen;
    [SerializeField]
    private GameObject prefabAngelBlue;
    [SerializeField]
    private GameObject prefabMonsterRed;
    [SerializeField]
    private GameObject prefabMonsterGreen;
    [SerializeField]
    private GameObject prefabMonsterBlue;

    public bool ShowResultPlayer(Dictionary<GameManager.PowerType, int> valueDict) {
        var player = FindObjectOfType<Player>();
        player.Hide();
        var point = player.transform.position;
        var resultPrefab = this.getResultPrefab(valueDict);
        Instantiate(resultPrefab, point, Quaternion.identity);
        // True only when the god prefab was chosen, that is when all three counts reach
        // clearThreshold.
        return resultPrefab == prefabGod;
    }

    GameObject getResultPrefab(Dictionary<GameManager.PowerType, int> valueDict) {
        if (valueDict[GameManager.PowerType.RED] >= clearThreshold && valueDict[GameManager.PowerType.GREEN] >= clearThreshold &&
            valueDict[GameManager.PowerType.BLUE] >= clearThreshold) {
            return prefabGod;
        }
        // Pairs are tested in the order red+green, green+blue, blue+red. With threshold 10 and red
        // 12, green 3, blue 15, only the third pair matches and gives the blue angel.
        if (valueDict[GameManager.PowerType.RED] >= clearThreshold && valueDict[GameManager.PowerType.GREEN] >= clearThreshold) {
            return prefabAngelRed;
        }
        if (valueDict[GameManager.PowerType.GREEN] >= clearThreshold && valueDict[GameManager.PowerType.BLUE] >= clearThreshold) {
            return prefabAngelGreen;
        }
        if (valueDict[GameManager.PowerType.BLUE] >= clearThreshold && valueDict[GameManager.PowerType.RED] >= clearThreshold) {
            return prefabAngelBlue;
        }
        if (valueDict[GameManager.PowerType.RED] >= clearThreshold) {
            return prefabMonsterRed;
        }
        if (valueDict[GameManager.PowerType.GREEN] >= clearThreshold) {
            return prefabMonsterGreen;
        }
        // Reached when neither red nor green alone meets the threshold, whether or not blue does,
        // so a run with no colour at the threshold also ends here.
        return prefabMonsterBlue;
    }
}
