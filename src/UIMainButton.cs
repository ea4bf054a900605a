/*
 * Forwards PushButton calls to pushButtonCB, doing nothing while it is unset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIMainButton : MonoBehaviour
{
	public Action pushButtonCB { get; set; }

	public void PushButton()
	{
		if (pushButtonCB != null)
		{
			this.pushButtonCB();
		}
	}
}
