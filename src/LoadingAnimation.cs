/*
 * Animates trailing dots after a fixed text, changing once per delay, until Stop ends the
 * name-started coroutine.
 */
using UnityEngine;
using System.Collections;

public class LoadingAnimation : MonoBehaviour
{
	[SerializeField] private float dotChangeDelay;
	[SerializeField] private string defaultText;
	[SerializeField] private UnityEngine.UI.Text text;

	private int dotCount;

	public void Play()
	{
		StartCoroutine ("loadingAnimation");
	}

	public void Stop()
	{
		StopCoroutine ("loadingAnimation");
	}

	IEnumerator loadingAnimation(){

		while (true) {
			yield return new WaitForSeconds (dotChangeDelay);
			dotCount++;

			if (dotCount == 1)
				text.text = defaultText + ".";
			else if (dotCount == 2)
				text.text  = defaultText + "..";
			else if (dotCount == 3)
				text.text = defaultText + "...";
			else {
				// The fourth tick resets the count and shows the plain text, so the cycle has four
				// steps.
				dotCount = 0;
				text.text = defaultText;
			}
		}
	}

}
