/*
 * Shows a game-over reason string in a serialized UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverView : MonoBehaviour
{
	[SerializeField] private Text _reasonText;
	
	public void Initialise(string reason)
	{
		_reasonText.text = reason;
	}
}
