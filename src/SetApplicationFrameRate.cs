/*
 * Sets frameRate as the application's target frame rate once at start, then removes itself.
 */
using UnityEngine;

public class SetApplicationFrameRate : MonoBehaviour
{
    [SerializeField]
    private int frameRate;
    
    
    
    private void Start()
    {
        Application.targetFrameRate = frameRate;
        Destroy(this);
    }
}
