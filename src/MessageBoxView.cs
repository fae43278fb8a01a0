/*
 * Shows a message by setting the CanvasGroup alpha to one, and can hide it again by setting the
 * alpha back to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(CanvasGroup))]
public class MessageBoxView : MonoBehaviour
{
	[SerializeField] private Text _messageText;

	private CanvasGroup _canvasGroup;
	
	public void Show(string message, bool hideAuto = true, float waitTime = 1)
	{
		_messageText.text = message;
		_canvasGroup.alpha = 1;
		// With hideAuto, which is the default, a coroutine calls Hide after waitTime seconds, one
		// by default.
		if (hideAuto)
		{
			StartCoroutine(waitAndHide(waitTime));
		}
	}
	
	public void Hide()
	{
		_canvasGroup.alpha = 0;
	}
	
	private IEnumerator waitAndHide(float secondsToWait)
	{
		yield return new WaitForSeconds(secondsToWait);
		
		Hide();
	}
	
	private void Start()
	{
		_canvasGroup = GetComponent<CanvasGroup>();
	}
}
