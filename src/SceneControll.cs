/*
 * Loads scenes by enum member name and keeps its own component alive across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン制御
/// </summary>
public class SceneControll : MonoBehaviour {

    /// <summary>
    /// シーン名
    /// </summary>
    public enum SceneNo{
        Title,
        StageSelect,
        Stage001,
        Stage002,
        Stage003,
        Stage004,
        Stage005,
        GameResult,
        Story,
        Credit
    }

    /// <summary>
    /// シーン遷移実行
    /// </summary>
    /// <param name="no">Sceneno</param>
    public static void PushScene(SceneNo no)
    {
        // Scene names in the build must match the member names exactly, such as "Stage003".
        // StageSelectScene also counts on Stage001 to Stage005 being consecutive.
        string s_no = System.Enum.GetName(typeof(SceneNo), no);
        SceneManager.LoadScene(s_no);
	}

    void Start()
    {
        DontDestroyOnLoad(this);
    }
}
