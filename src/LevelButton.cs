/*
 * Level-select button that passes its serialized level number to a click handler and can be
 * locked, which disables the button and shows a lock image.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelButton : MonoBehaviour
{
	[SerializeField] private Button _button;
	[SerializeField] private Text _levelNumberText;
	[SerializeField] private Image lockImage;
	[SerializeField] private int levelNumber;
	
	public int LevelNumber
	{
		get
		{
			return levelNumber;
		}
	}

	public Button Button
	{
		get
		{
			return _button;
		}
	}

	public void SetClickHandler(Action<int> handler)
	{
		// Each call adds one more listener, so calling it twice runs both handlers on one click.
		_button.onClick.AddListener(() => {
			handler(levelNumber);
		});
	}
	
	public void SetLocked(bool locked)
	{
		Button.interactable = !locked;
		lockImage.enabled = locked;
	}
	
	private void Start()
	{
		_levelNumberText.text = levelNumber + string.Empty;
	}
}
