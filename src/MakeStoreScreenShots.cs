/*
 * Saves numbered screenshots, each named by a counter starting at 3 followed by screenShotName;
 * Space captures the frame as shown, RightCommand starts a run with the ui object hidden, and both
 * advance the same counter.
 */
using System.Collections;
using UnityEngine;

public class MakeStoreScreenShots : MonoBehaviour
{
    public string screenShotName;
    public GameObject ui;

    private int _number = 3;
    
    private IEnumerator bunchShot()
    {
        var startNumber = _number;
        // Runs eleven times, for offsets 0 through 10 from the count at the start.
        while (_number - startNumber < 11)
        {
            ui.SetActive(false);
            yield return new WaitForEndOfFrame();
            Application.CaptureScreenshot($"{_number}{screenShotName}");
            yield return new WaitForEndOfFrame();
            ui.SetActive(true);
            _number = _number + 1;
        }
    }
    
    private void Start()
    {
        if (!screenShotName.Contains(".png"))
            screenShotName += ".png";
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightCommand))
        {
            StartCoroutine(bunchShot());
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            Application.CaptureScreenshot($"{_number}{screenShotName}");
            _number = _number + 1;
        }
    }
}
