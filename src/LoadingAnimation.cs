using UnityEngine;
using System.Collections;

public class LoadingAnimation : MonoBehaviour
{
	[SerializeField] private float dotChangeDelay;
	[SerializeField] private string defaultText;
	[SerializeField] private UnityEngine.UI.Text text;

	private int dotFlag ; 

	public void Play()
	{
		// Started by name so that Stop can halt it by the same name.
		StartCoroutine ("loadingAnimation");
	}

	public void Stop()
	{
		StopCoroutine ("loadingAnimation");
	}

	IEnumerator loadingAnimation(){

		while (true) {
			yield return new WaitForSeconds (dotChangeDelay);
			dotFlag++;

			// Cycles one, two, three dots, then none, waiting dotChangeDelay before each step.
			if (dotFlag == 1)
				text.text = defaultText + ".";
			else if (dotFlag == 2)
				text.text  = defaultText + "..";
			else if (dotFlag == 3)
				text.text = defaultText + "...";
			else {
				dotFlag = 0;
				text.text = defaultText;
			}
		}
	}

}
