/*
 * Fills an image over a serialized refuel time once StartRefuel is called, then shows the continue
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefuelView : MonoBehaviour
{
	[SerializeField] private Image _fill;
	[SerializeField] private float _refuelTime;
	[SerializeField] private GameObject continueButton;

	private float _timer;
	private bool _update;
	
	public void StartRefuel()
	{
		_update = true;
		_timer = 0;
	}
	
	private void Update()
	{
		if (!_update)
		{
			return;
		}
		
		_timer += Time.deltaTime;
		// For example, with a refuel time of 2, the fill is 0.5 after 1 second.
		_fill.fillAmount = _timer/_refuelTime;
		if (_fill.fillAmount >= 1)
		{
			_update = false;
			continueButton.SetActive(true);
		}
	}
}
