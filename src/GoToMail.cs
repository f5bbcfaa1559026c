/*
 * Opens a mail draft through a mailto URL: by default a feedback mail to the company address that
 * carries the device model and OS, or, when isReferal is set, a share mail with no recipient
 * holding the game name and link.
 */
using UnityEngine;

public class GoToMail : MonoBehaviour
{
    [SerializeField]
    private bool isReferal;

    /// <summary>
    /// Opens the mail client of the device
    /// </summary>
    public void GoToTheMail()
    {
        string email = string.Empty;
        string subject = GlobalAppInfoData.GameName;
        string message = "Check out this app!" + System.Environment.NewLine + "Link: " + GlobalAppInfoData.OneLink;

        // if not a refer a friend
        if (!isReferal)
        {
            email = GlobalAppInfoData.CompanyEmail;
            subject = "Feedback:" + subject;
            message = "Feedback: " + System.Environment.NewLine + "Specs: " + SystemInfo.deviceModel
                    + " " + SystemInfo.operatingSystem;
        }
 
        Application.OpenURL("mailto:" + email + "?subject=" + Escape(subject) + "&body=" + Escape(message));
    }

    private string Escape(string url)
    {
        // EscapeURL encodes spaces form-style as '+', while mailto fields read %20 as a space, so
        // "Check out" ends up as "Check%20out"; a literal '+' was already encoded as %2B and is
        // not affected.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
