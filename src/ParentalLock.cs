using UnityEngine;
using UnityEngine.UI;

public class ParentalLock : MonoBehaviour
{

    /// <summary>
    /// The object that is set to false or true
    /// </summary>
    [SerializeField]
    GameObject parentalUI; // the parental lock menu object

    /// <summary>
    /// Text assigned by script for translations
    /// </summary>
	[SerializeField]
	Text text;

    /// <summary>
    /// The amount of taps required to activate the event
    /// </summary>
	[SerializeField]
	int requiredTaps; // the difficulty to unlock parental lock

    /// <summary>
    /// The delegate for verifying an answer
    /// </summary>
    public delegate void OnVerifyAnswer();

    /// <summary>
    /// Event that fires when an answer is correct
    /// </summary>
    public event OnVerifyAnswer onAnswerCorrect;

    /// <summary>
    /// The amount of taps on the button
    /// </summary>
    int taps; // amount of taps on the button

    /// <summary>
    /// Enables tapping again when disabled.
    /// </summary>
    private void OnDisable()
    {
        Utils.TapUtils.tapEnabled = true;
    }

    /// <summary>
    /// Opens a menu for the parental lock if not open already.
    /// </summary>
    public void DisplayParentalLock()
    {
		// open or close the parental UI 
        parentalUI.SetActive(!parentalUI.activeSelf);

		// Reset data
        if (parentalUI.activeSelf == true)
        {
            // disable the tap
            Utils.TapUtils.tapEnabled = false;

            // reset variables 
			ResetParentalLock();
        }
        else
        {
            // tap is enabled
			onAnswerCorrect = null;
            Utils.TapUtils.tapEnabled = true;
        }
    }

    /// <summary>
    /// Resets the parental lock.
    /// </summary>
    private void ResetParentalLock() // resets the parental lock
    {
        taps = 0;
		LanguageLocalisation.SelectLanguageCode();
		text.text = LanguageLocalisation.GetLanguageText("ParentalLockTranslations");

		if (onAnswerCorrect == null)
		{
			DisplayParentalLock();
			Debug.LogError("[ParentalLock] Event not filled in!");
			return;
		}
    }

    /// <summary>
    /// Adds a tap, when you hit required taps the parental lock unlocks.
    /// </summary>
    public void AddTap() // add another tap you tapped the mark
    {
        taps++;

        if (taps == requiredTaps) 
        {
            onAnswerCorrect.Invoke();
        }
    }

}
