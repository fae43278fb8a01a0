/*
 * Runs a pre-close confirmation popup. Each of its three buttons starts one coroutine that hides
 * the popup, calls the matching callback and then destroys it. After the show clip ends, the popup
 * pauses the game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

[RequireComponent(typeof(Animator))]
public class PreClosePopup : MonoBehaviour
{
	[SerializeField] AnimationClip _showClip;
	[SerializeField] AnimationClip _hideClip;
	[SerializeField] private Button _btnYes;
	[SerializeField] private Button _btnNo;
	[SerializeField] private Button _btnRate;

	private Animator _animator;
	private bool _hiding;

	public void Initialise(System.Action OnYesButtonClicked, System.Action OnNoButtonClicked, System.Action OnRateButtonClicked)
	{
		_btnNo.onClick.AddListener(() => { StartCoroutine(action(OnNoButtonClicked)); });
		_btnYes.onClick.AddListener(() => { StartCoroutine(action(OnYesButtonClicked)); });
		_btnRate.onClick.AddListener(() => { StartCoroutine(action(OnRateButtonClicked)); });

		_animator = GetComponent<Animator>();
	}

	public void Dismiss()
	{
		_btnNo.onClick.Invoke();
	}

	IEnumerator action(System.Action afterAnimation)
	{
		// The flag lets only the first click take effect, so no callback can run twice.
		if (_hiding)
			yield break;
		_hiding = true;
		// Time scale is restored first because WaitForSeconds uses scaled time and would never
		// finish at zero.
		Time.timeScale = 1;
		_animator.SetTrigger("Hide");
		
		yield return new WaitForSeconds(_hideClip.length);
		
		if (afterAnimation != null)
		{
			afterAnimation();
		}
		
		Destroy(gameObject);
	}

	IEnumerator afterShow()
	{
		yield return new WaitForSeconds(_showClip.length);
		
		if (!_hiding)
			Time.timeScale = 0;
	}
	
	private void Start()
	{
		StartCoroutine (afterShow ());
	}

	private void OnDestroy()
	{
		IAS_Manager.Instance.ResetBackscreenBanners();
	}
}
