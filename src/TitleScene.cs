/*
 * Drives the title screen: the title text and then the message text fade in by steps. Space or
 * Return plays this object's AudioSource and pushes NextSceneNo after 0.9 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TitleScene : SceneBase
{
	[SerializeField] private Text titleText;
	[SerializeField] private Text messageText;

	private bool isFinished;

	IEnumerator Start()
	{
		yield return StartCoroutine(MessageShowAndMoveCoroutine(0.1f, 10, this.titleText));
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(MessageShowAndMoveCoroutine(0.1f, 5, this.messageText));
	}

	IEnumerator MessageShowAndMoveCoroutine(float stepDuration, int stepCount, Text text)
	{
		for (var i = 0; i < stepCount; i++)
		{
			// For ten steps alpha runs 0, 0.1, ... 0.9, so the last value set is (stepCount - 1) /
			// stepCount.
			var alpha = (float)i / stepCount;
			text.color = new Color(text.color.r, text.color.g, text.color.b, alpha);
			yield return new WaitForSeconds(0.1f);
		}
	}

	void Update()
	{
		if (this.isFinished)
			return;

		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
		{
			// Set before anything else, so key presses during the 0.9-second wait start no second
			// transition.
			this.isFinished = true;
			GetComponent<AudioSource>().Play();
			StartCoroutine(SceneTransition());
		}
	}

	IEnumerator SceneTransition()
	{
		yield return new WaitForSeconds(0.9f);
		SceneControll.PushScene(this.NextSceneNo);
	}

	public void creditButton_Click()
	{
		SceneControll.PushScene(SceneControll.SceneNo.Credit);
	}

}
