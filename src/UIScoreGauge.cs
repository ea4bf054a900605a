/*
 * Groups the red, blue and green score bars, so callers can reach them by GameManager.PowerType or
 * set all three at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIScoreGauge : MonoBehaviour
{
	[SerializeField] UIScoreBar redScoreBar;
	[SerializeField] UIScoreBar blueScoreBar;
	[SerializeField] UIScoreBar greenScoreBar;

	public Dictionary<GameManager.PowerType, UIScoreBar> UIScoreBarDictionary
	{
		get
		{
			// A new dictionary is built on each read, so changes to it do not alter which bars
			// this component holds.
			var result = new Dictionary<GameManager.PowerType, UIScoreBar>();
			result.Add(GameManager.PowerType.RED, this.redScoreBar);
			result.Add(GameManager.PowerType.BLUE, this.blueScoreBar);
			result.Add(GameManager.PowerType.GREEN, this.greenScoreBar);
			return result;
		}
	}

	public void SetValues(Dictionary<GameManager.PowerType, int> dictioanry)
	{
		// All three keys must be present, since the Dictionary indexer throws KeyNotFoundException
		// for a missing key.
		this.redScoreBar.value = dictioanry[GameManager.PowerType.RED];
		this.blueScoreBar.value = dictioanry[GameManager.PowerType.BLUE];
		this.greenScoreBar.value = dictioanry[GameManager.PowerType.GREEN];
	}
}
