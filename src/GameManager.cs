/*
 * Runs one play session: Start locates scene objects and either hands a callback to the tutorial
 * or starts at once. Starting enables enemies and stage and starts each Shot. Each collected
 * element raises its own score bar and lowers the others. Update checks every frame whether any
 * bar has reached 100 and runs the finishing steps once. Those steps play the result effect,
 * disable enemies, and store the scores for the result scene.
 */
using System.Linq;
using UnityEngine;

public class GameManager : MonoBehaviour {
    public enum PowerType { RED, BLUE, GREEN }
	/// <summary>
	/// Play area in world units: x from -2 to 2, y from -1 to 1.
	/// </summary>
	public static readonly Rect Screen = new Rect(-2, -1, 4, 2);
	[SerializeField] int m_plusPoint = 5;
	[SerializeField] int m_minusPoint = -2;
	[SerializeField] bool isNeedTutirual;

    private bool hasFinishedGame;
	private SoundManager soundManager;
    private Tutorial tutorial;
    private UIScoreGauge scoreGuage;


    void Start () {
        tutorial = FindObjectOfType<Tutorial>();
        scoreGuage = FindObjectOfType<UIScoreGauge>();
		soundManager = FindObjectOfType<SoundManager>();

        var em = FindObjectOfType<EnemyManager>();
        var stage = FindObjectOfType<Stage>();
        // Deferred so that, with the tutorial on, shots start only when the tutorial invokes this
        // callback.
        System.Action startShots = () => {
            em.gameObject.SetActive(true);
            stage.gameObject.SetActive(true);
            tutorial.gameObject.SetActive(false);

            var shots = FindObjectsOfType<Shot>();
            foreach (var shot in shots) {
                shot.StartRoutine(em);
            }
        };

        // Enemies and stage stay inactive until the tutorial calls back; without the tutorial
        // the shots start at once.
        if (isNeedTutirual) {
            em.gameObject.SetActive(false);
            stage.gameObject.SetActive(false);
            tutorial.ShowTutorial(startShots);
        } else {
            startShots();
        }
    }

    void Update () {
        
        // hasFinishedGame latches, so FinishGameTask runs once even though bars stay at or above
        // 100 afterwards.
        if (hasFinishedGame == false && IsFinishdedGame()) {
            hasFinishedGame = true;
            FinishGameTask();
        }
	}


    public void AddElementPower(PowerType elementType) {
        var uiScoreBar = scoreGuage.UIScoreBarDictionary;

        // With the defaults, collecting RED adds 5 to the red bar and -2 to the blue and green
        // bars.
        foreach (PowerType power in uiScoreBar.Keys) {
            UIScoreBar now = uiScoreBar[power];
            if (power == elementType) {
                now.value = now.value + m_plusPoint;
            } else {
                now.value = now.value + m_minusPoint;
            }
        }

        soundManager.PlayCollectSound();
    }

    private UIScoreBar GetUIScoreBar(string name) {
        GameObject go = GameObject.Find(name);
        if (go != null) {
            return go.GetComponent<UIScoreBar>();
        }

        return null;
    }

    private void FinishGameTask () {
        var effect = FindObjectOfType<ResultEffect>();
        // The scene switch happens only when the effect calls back, so the steps below run before
        // the result scene loads.
        effect.PlayResultEffect(() => {
            SceneControll.PushScene(SceneControll.SceneNo.GameResult);
        });

        // Copies the current bar values into a plain dictionary, keyed by colour, for the result
        // display and PlayData.
        var scoreDict = scoreGuage.UIScoreBarDictionary.ToDictionary(it => it.Key, it => it.Value.value);

        var resultPlayer = FindObjectOfType<ResultPlayerInstantiater>();
	    var isClear = resultPlayer.ShowResultPlayer(scoreDict);

	    var enemyManager = FindObjectOfType<EnemyManager>();
	    enemyManager.gameObject.SetActive(false);

		soundManager.PlayResultSound(isClear);
		// Stored so GameResultScene can read the same scores through PlayData.GetPlayData.
		PlayData.PutPlayData (scoreDict);
    }        

    private bool IsFinishdedGame() {
        return scoreGuage.UIScoreBarDictionary
            .Any(it => it.Value.value >= 100);
    }
}
