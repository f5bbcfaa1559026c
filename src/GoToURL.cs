using UnityEngine;

public class GoToURL : MonoBehaviour 
{
    /// <summary>
    /// The url to where the player is led
    /// </summary>
    [SerializeField]
    private string URL; 

    /// <summary>
    /// Sets the player towards a certain website
    /// </summary>
    public void GoToTheURL()
    {
        Application.OpenURL(URL);
    }
}
