using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RateMe : MonoBehaviour
{
    [SerializeField]
    private List<Image> images = new List<Image>();

    /// <summary>
    /// Redirects the player to the app store or google play store
    /// </summary>
    public void GoToStore(int starAmount = -1)
    {
        if (starAmount != -1)
        {
            ChangeStars(starAmount);
        }

        if (GlobalAppInfoData.IsAmazon == true) // is it an app from amazon or not
        {
            Application.OpenURL("amzn://apps/android?asin=" + GlobalAppInfoData.AmazonAppID);
        }
        else
        {
            Application.OpenURL("market://details?id=" + GlobalAppInfoData.BundleIdentifier);
        }
    }

    /// <summary>
    /// Changes the stars from gray to white.
    /// </summary>
    /// <param name="starAmount">The amount of stars it has to change</param>
    public void ChangeStars(int starAmount)
    {
        for (int i = 0; i < images.Count; i++)
        {
            if (i < starAmount)
            {
                images[i].color = Color.white;
            }
            else
            {
                images[i].color = Color.gray;
            }
        }
    }
}
