/*
 * Runs the stage select screen. Awake finds the cursor and the five stage labels by name and
 * unlocks stages from the saved clear list, and Start greys out the locked labels. Update moves
 * the cursor between unlocked stages and eases it toward the chosen label. On Space or Return it
 * stores the stage id and loads that stage a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageSelectScene : MonoBehaviour
{

    /// <summary>
    /// 選択音
    /// </summary>
    public AudioSource audioSelect;
    /// <summary>
    /// 決定音
    /// </summary>
    public AudioSource audioDecision;
    /// <summary>
    /// ステージ名表示
    /// </summary>
    private Text[] uiStages = new Text[StageCount];
    /// <summary>
    /// 矢印
    /// </summary>
    private Image uiCursor;
    /// <summary>
    /// ステージ名の種類
    /// </summary>
    static readonly string[] stageNames =
    {
        "Stage1",
        "Stage2",
        "Stage3",
        "Stage4",
        "Stage5"
    };
    /// <summary>
    /// 次に進むシーン
    /// </summary>
    private SceneControll.SceneNo nextScene;
    /// <summary>
    /// 決定したことを示す
    /// </summary>
    private bool stageDecided;
    /// <summary>
    /// ステージとチェック用bool
    /// </summary>
    private bool[] stageSelectable = new bool[StageCount];
    /// <summary>
    /// カーソル位置
    /// </summary>
    private int cursorPointIndex;

    /// <summary>
    /// ステージ数
    /// </summary>
    private const int StageCount = 5;

    void Awake()
    {
        uiCursor = GameObject.Find("SelectCursor").GetComponent<Image>();
        for (int i = 0; i < StageCount; ++i)
        {
            uiStages[i] = GameObject.Find(stageNames[i]).GetComponent<Text>();
        }
        //初期表示かクリアステージIDが1以上か
        //ステージ選択可能かどうかの判定
        stageSelectable[0] = true;
        // Index 0 is always unlocked, and a clear id k from 1 to 4 unlocks index k, so clear id 2
        // opens the label "Stage3". Ids outside that range are ignored.
        var list = PlayData.GetClearStageIdList();

        for (int j = 0; j < list.Count; j++)
        {
            var clearId = list[j];

            if (clearId >= 1 && clearId < StageCount)
            {
                stageSelectable[clearId] = true;
            }

        }
    }

    void Start()
    {

        for (int i = 0; i < stageSelectable.Length; ++i)
        {

            if (!stageSelectable[i])
            {

                // Locked labels are dimmed to a dark grey; unlocked ones keep their own colour.
                uiStages[i].color = new Color(0.3f, 0.3f, 0.3f);
            }
        }
    }

    void Update()
    {
        if (!stageDecided)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
            {
                audioDecision.Play();
                // Set first so that later key presses are ignored while SceneTransition waits.
                stageDecided = true;
                // Relies on Stage001 to Stage005 being consecutive in SceneNo: index 2 gives
                // Stage003, and stage id 3 is saved.
                nextScene = SceneControll.SceneNo.Stage001 + cursorPointIndex;
                PlayData.PutPlayingStageId(cursorPointIndex + 1);
                StartCoroutine(SceneTransition());
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                // Steps left with wrap-around until an unlocked index is found; the loop always
                // ends because index 0 is never locked.
                while (true)
                {
                    cursorPointIndex--;
                    if (cursorPointIndex < 0)
                    {
                        cursorPointIndex = StageCount - 1;
                    }
                    if (stageSelectable[cursorPointIndex])
                    {
                        break;
                    }
                }
                // Shrinking the cursor to zero makes it pop back in through the easing below.
                uiCursor.transform.localScale = Vector3.zero;
                audioSelect.Play();
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {

                while (true)
                {
                    cursorPointIndex++;
                    if (cursorPointIndex >= StageCount)
                    {
                        cursorPointIndex = 0;
                    }
                    if (stageSelectable[cursorPointIndex])
                    {
                        break;
                    }
                }

                uiCursor.transform.localScale = Vector3.zero;
                audioSelect.Play();
            }
        }

        var cursorPosition = uiCursor.transform.position;
        var selectedStagePosition = uiStages[cursorPointIndex].transform.position;
        // Moves 20% of the remaining distance each frame, so the cursor slows as it closes in.
        cursorPosition += (selectedStagePosition - cursorPosition) * 0.2f;
        uiCursor.transform.position = cursorPosition;

        var cursorScale = uiCursor.transform.localScale;
        // Scale grows 0, 0.2, 0.36, 0.488 … toward 1.
        cursorScale += (Vector3.one - cursorScale) * 0.2f;
        uiCursor.transform.localScale = cursorScale;
    }

    IEnumerator SceneTransition()
    {
        yield return new WaitForSeconds(1.0f);
        SceneControll.PushScene(nextScene);
    }
}
