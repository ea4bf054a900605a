/*
 * Shows the stored scores step by step in a coroutine, pausing about a second between the message,
 * the gauge and the percentages. The message title and text depend on how many of the three
 * colours are strictly above clearThreshold. Only when all three are above it is the playing stage
 * recorded as cleared. The screen then fades to black, the ending image fades in, and after a
 * 5-second wait the coroutine returns to the title. With fewer than three, it returns to the title
 * straight after the percentages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class GameResultScene : SceneBase {

    [SerializeField] UIScoreGauge scoreGauge;
    [SerializeField] RectTransform messageArea;
    [SerializeField] RectTransform messageTitleArea;
    [SerializeField] RectTransform guageArea;
    [SerializeField] RectTransform sentenceArea;
    [SerializeField] Text messageText;
    [SerializeField] Text redText;
    [SerializeField] Text greenText;
    [SerializeField] Text blueText;
    [SerializeField] Text messageTitleText;
    [SerializeField] Image blackCover;
    [SerializeField] Image endingImage;
    [SerializeField] int clearThreshold = 80;

    protected override void Start () {
        base.Start();
        StartCoroutine(Coroutine());
    }

    private IEnumerator Coroutine() {
        // Reads the dictionary PlayData holds; each of RED, BLUE and GREEN must be present, or the
        // lookups below throw.
        var scoreDict = PlayData.GetPlayData();

        // 何も表示させないように初期化
        messageArea.gameObject.SetActive(false);
        messageTitleArea.gameObject.SetActive(false);
        guageArea.gameObject.SetActive(false);
        sentenceArea.gameObject.SetActive(false);

        // Each pause uses scaled time, so a zero timeScale would stall the sequence.
        yield return new WaitForSeconds(1f);

        // メセージ表示
        messageArea.gameObject.SetActive(true);
        messageTitleArea.gameObject.SetActive(true);
        messageText.text = getResultMessage(scoreDict);
        messageTitleText.text = getResultTitleMessage(scoreDict);

        yield return new WaitForSeconds(1f);

        // ゲージを表示
        guageArea.gameObject.SetActive(true);
        scoreGauge.SetValues(scoreDict);

        yield return new WaitForSeconds(1f);

        // 各パーセントを表示
        sentenceArea.gameObject.SetActive(true);
        redText.text = scoreDict[GameManager.PowerType.RED] + "%";
        blueText.text = scoreDict[GameManager.PowerType.BLUE] + "%";
        greenText.text = scoreDict[GameManager.PowerType.GREEN] + "%";

        yield return new WaitForSeconds(3f);

        // クリア判定
        if (ConvertToScore(scoreDict) == 3) {
            PlayData.PutClearStageId(PlayData.GetPlayingStageId());
            // Each fade takes about 2 seconds in 10 alpha steps from 0 to 1.
            yield return blackCover.ShowCorotine(2f, 0f, 1f);

            // 表示を消す
            messageArea.gameObject.SetActive(false);
            messageTitleArea.gameObject.SetActive(false);
            guageArea.gameObject.SetActive(false);
            sentenceArea.gameObject.SetActive(false);
            // The black cover is hidden so the ending image, which fades in next, is not behind
            // it.
            blackCover.gameObject.SetActive(false);

            yield return endingImage.ShowCorotine(2f, 0f, 1f);
            yield return new WaitForSeconds(5f);
        }

        SceneControll.PushScene(SceneControll.SceneNo.Title);
    }

    /// <summary>
    /// Counts colours strictly above the threshold, from 0 to 3: with threshold 80, a score of 80
    /// does not count but 81 does.
    /// </summary>
    private int ConvertToScore(Dictionary<GameManager.PowerType, int> scoreDict) {
        int value = 0;
        if (scoreDict[GameManager.PowerType.RED] > clearThreshold)
            value++;
        if (scoreDict[GameManager.PowerType.BLUE] > clearThreshold)
            value++;
        if (scoreDict[GameManager.PowerType.GREEN] > clearThreshold)
            value++;

        return value;
    }

    private string getResultTitleMessage(Dictionary<GameManager.PowerType, int> scoreDict) {
        switch (ConvertToScore(scoreDict)) {
            case 1:
                return "GameOver 化け物になった。";
			case 2:
				return "GameOver 天使になった。";
			case 3:
				return "GameClear 神になった。";
            // A count of 0 falls through to the default message.
            default:
				return "化け物になった。。";
        }
    }

	private string getResultMessage(Dictionary<GameManager.PowerType, int> scoreDict)
	{
	    switch (ConvertToScore(scoreDict)) {
			case 1:
				return "汝のような凡愚にはその醜い姿が相応しい。";
			case 2:
				return "汝は我の僕だ。\nその魂、永久に絞りつくしてやろう。";
			case 3:
				return "汝の願い、聞きどけて進ぜよう。\n汝に神の力を授ける。";
			default:
				// Reached only when no colour is above the threshold.
				return "汝のような凡愚には\nその醜い姿が相応しい。";
	    }
	}
}
