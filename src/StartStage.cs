using UnityEngine;

/// <summary>
/// ステージ1開始クラス
/// </summary>
public class StartStage : MonoBehaviour
{
    [SerializeField]
    private GameObject m_stageCommonPrefab;
    [SerializeField]
    private GameObject m_tutorialPrefab;
    [SerializeField]
    private GameObject m_wallPrefab;


    // Use this for initialization
    void Start()
    {
        GameObject.Instantiate(m_stageCommonPrefab);
        GameObject.Instantiate(m_tutorialPrefab);
        GameObject.Instantiate(m_wallPrefab);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
