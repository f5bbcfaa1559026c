/*
 * The first time any instance is enabled in the running app, zeroes the RoundCounter and
 * FreestyleButton preference entries for indices 0 to 4. The static flag keeps later enables from
 * repeating this.
 */
using UnityEngine;

public class SSResetItemsOnQuit : MonoBehaviour
{
    private static bool started = false;

    private void OnEnable()
    {
        if (!started)
        {
            Debug.Log("Hi");
            for (int i = 0; i < 5; ++i)
            {
                PlayerPrefs.SetInt("RoundCounter-" + i.ToString(), 0);
                PlayerPrefs.SetInt("FreestyleButton-" + i.ToString(), 0);
            }
            started = true;
        }
    }
}
