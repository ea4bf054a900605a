/*
 * Plays a story intro: two messages are typed out one character every 0.1 seconds into a
 * fixed-size text block, then the text is hidden and three images are shown in turn before the
 * Title scene is pushed. An English caption sequence runs alongside on its own coroutine. Pressing
 * Space or Return pushes Title at any point.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StorySceneManager : MonoBehaviour
{
	[SerializeField] private Text text;

	[SerializeField] private Text englishText;

	[Multiline]
	[SerializeField] private string firstMessage;

	[Multiline]
	[SerializeField] private string secondMessage;

	[SerializeField] private List<Image> imageList;

	/// <summary>
	/// Set on the first skip key press, so Update pushes the Title scene only once.
	/// </summary>
	private bool isFinished;

	private IEnumerator Start()
	{
		StartCoroutine(ShowEnglishCoroutine());

		var fontSize = this.text.fontSize;
		// The longest line and the line count fix the block size, so every partial text is padded
		// to the same shape and the layout does not shift while typing.
		var widthLength = this.firstMessage.Split('\n').Max(it => it.Length);
		var heightLength = this.firstMessage.Split('\n').Count();
		for (var i = 0; i < this.firstMessage.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			// Newline characters are revealed like any other, so a new line begins only when its
			// '\n' is reached.
			var text = new string(this.firstMessage.Take(i + 1).ToArray());
			this.text.text = CreateAppendText(text, widthLength, heightLength);
		}
		yield return new WaitForSeconds(0.2f);

		var widthLength2 = this.secondMessage.Split('\n').Max(it => it.Length);
		var heightLength2 = this.secondMessage.Split('\n').Count();
		for (var i = 0; i < this.secondMessage.Length; i++)
		{
			yield return new WaitForSeconds(0.1f);
			var text = new string(this.secondMessage.Take(i + 1).ToArray());
			this.text.text = CreateAppendText(text, widthLength2, heightLength2);
		}

		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine(this.text.ShowCorotine(1f, 1f, 0f));

		// Color.clear makes the text fully transparent while the images are shown.
		this.text.color = Color.clear;

		// Images are used in the order 2, 0, 1, so imageList needs at least three entries.
		yield return StartCoroutine(this.imageList[2].ShowCorotine(1f, 0f, 1f));
		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine(this.imageList[2].ShowCorotine(0.5f, 1f, 0f));

		yield return StartCoroutine(this.imageList[0].ShowCorotine(1f, 0f, 1f));
		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine(this.imageList[0].ShowCorotine(0.5f, 1f, 0f));

		yield return StartCoroutine(this.imageList[1].ShowCorotine(1f, 0f, 1f));
		yield return new WaitForSeconds(2f);
		yield return StartCoroutine(this.imageList[1].ShowCorotine(0.5f, 1f, 0f));

		SceneControll.PushScene(SceneControll.SceneNo.Title);
	}

	// -- //

	private IEnumerator ShowEnglishCoroutine()
	{
		// Runs independently of Start's typing: captions change at 1, 4 and 8 seconds and are
		// cleared at 11 seconds.
		yield return new WaitForSeconds(1f);
		this.englishText.text = "In the mountains, they say, there lives a sorcerer of great power.His knowledge exceeds those of others by far.";
		yield return new WaitForSeconds(3f);
		this.englishText.text = "Speaking to the spirits of the mountains, he is the last of his kind. ";
		yield return new WaitForSeconds(4f);
		this.englishText.text = "He is the only one who remains to know - how to become a god…";
		yield return new WaitForSeconds(3f);

		this.englishText.text = string.Empty;
	}

	// -- //

	private string CreateAppendText(string text, int widthLength, int heightLength)
	{
		// 横の文字数倍のスペースを入れる
		var paddingText = text.Split('\n').Select(it => it.PadRight(widthLength, '　')).ToArray();
		// 高さの足りないスペースを入れる
		var addLinesText = paddingText.Concat(Enumerable.Repeat(string.Empty.PadRight(widthLength), heightLength)).Take(heightLength).ToArray();
		// Lines are padded with full-width spaces to widthLength, missing lines are filled with
		// blank lines, and Take trims to heightLength. Example: text "a", width 3, height 2 gives
		// "a" plus two full-width spaces, then a line of three plain spaces.
		return string.Join("\n", addLinesText);
	}

	// -- //

	private void Update()
	{
		if (this.isFinished)
			return;

		// Skipping does not wait for the typing or image sequence to end.
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
		{
			SceneControll.PushScene(SceneControll.SceneNo.Title);
			this.isFinished = true;
		}
	}

}
