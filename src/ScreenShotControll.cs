/*
 * Saves a screenshot named screenshot.png when S is pressed while enabled, then clears the flag,
 * so only one image is taken until the flag is set again. The component survives scene loads.
 */
using UnityEngine;

/// <summary>
/// スクリーンショットとるやつ
/// </summary>
public class ScreenShotControll : MonoBehaviour
{
  [SerializeField]
  private bool m_isEnableScreenshot;
  private void Start()
  {
    DontDestroyOnLoad(this);
  }

  private void Update()
  {
    if (Input.GetKeyDown(KeyCode.S))
    {
      if (m_isEnableScreenshot)
      {
        Application.CaptureScreenshot("screenshot.png");
        m_isEnableScreenshot = false;
      }
    }
  }
}
