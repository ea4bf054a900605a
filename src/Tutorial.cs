/*
 * Shows messageList one entry at a time, advancing on each Space or Return press and calling the
 * given callback after the last one.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
	[SerializeField] private Text text;
	[SerializeField] private AudioSource audioSource;
	int count = 0;
	[SerializeField] private List<string> messageList;

	public void ShowTutorial(Action callback)
	{
		this.StartCoroutine(ShowCoroutine(callback));
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
		{
			// Every press is counted, even before ShowTutorial runs, so earlier presses let later
			// messages pass without waiting.
			this.count++;
		}
	}

	IEnumerator ShowCoroutine(Action callback)
	{
		for (var i = 0; i < this.messageList.Count; i++)
		{
			this.text.text = this.messageList[i];
			yield return new WaitUntil(() => this.count > i);
			this.audioSource.Play();
		}
		// With an empty list the callback runs at once, inside ShowTutorial itself.
		callback();
	}

}
