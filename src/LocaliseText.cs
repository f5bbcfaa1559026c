using UnityEngine;
using UnityEngine.UI;


public class LocaliseText : MonoBehaviour
{
	/// <summary>
	/// The text that the user sees
	/// </summary>
	[SerializeField] 
	Text text;

	/// <summary>
	/// The resource path of the translations file
	/// </summary>
	[SerializeField]
	string textFilePath;


	/// <summary>
	/// Sets the translated text at runtime.
	/// </summary>
	void Start ()
	{
		LanguageLocalisation.SelectLanguageCode();
		text.text = LanguageLocalisation.GetLanguageText(textFilePath);
	}
}
