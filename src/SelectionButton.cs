/*
 * Swaps a button's Image sprite between a normal and a selected sprite on request.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(Button))]
public class SelectionButton : MonoBehaviour
{
    [SerializeField]
    private Sprite _normalSprite;
    [SerializeField]
    private Sprite _selectedSprite;
    [SerializeField]
    private Image _image;

    public void SetSelected()
    {
        _image.sprite = _selectedSprite;
    }
    
    public void SetNormal()
    {
        _image.sprite = _normalSprite;
    }

    private void Awake()
    {
        // Falls back to the Image on this object when none was assigned; RequireComponent ensures
        // one exists.
        if(!_image)
            _image = GetComponent<Image>();
    }
}
