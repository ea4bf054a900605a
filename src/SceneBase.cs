/*
 * Wires the object named SceneButton, if the scene has one, so that pressing it loads the scene
 * set in m_nextScene. Subclasses that override Start must call base.Start to keep this wiring.
 */
using UnityEngine;

/// <summary>
/// シーン制御基底
/// </summary>
public class SceneBase : MonoBehaviour
{
    /// <summary>
    ///  次のシーン番号
    /// </summary>
    [SerializeField] private SceneControll.SceneNo m_nextScene;

    /// <summary>
    ///  次のシーン名
    /// </summary>
    protected SceneControll.SceneNo NextSceneNo {
        get{
            return m_nextScene;
        }
    }

    protected virtual void Start() {

        GameObject slideButton = GameObject.Find("SceneButton");
        if (slideButton)
            slideButton.GetComponent<UIMainButton>().pushButtonCB = delegate {
            SceneControll.PushScene(m_nextScene);
        };
    }
}
