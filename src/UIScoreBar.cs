/*
 * Maps an integer score onto a circle Image's fillAmount, where m_maxValue fills only half.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScoreBar : MonoBehaviour
{
	[SerializeField] Image m_circleGauge;

	int m_value = 0;

	[SerializeField] int m_maxValue = 100;
	float m_max = 0.5f;
	public int value
	{
		get { return this.m_value; }
		set
		{
			this.m_value = value;
			// The float cast avoids integer division: 50 of 100 gives fillAmount 0.25.
			this.m_circleGauge.fillAmount = (float)m_value / this.m_maxValue * this.m_max;
		}
	}

	void Start()
	{

	}

	void Update()
	{

	}
}
