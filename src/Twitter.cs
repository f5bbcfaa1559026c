using UnityEngine;

public class Twitter : MonoBehaviour
{

    /// <summary>
    /// Adress of the twitter service
    /// </summary>
    private const string twitterAdres = "http://twitter.com/intent/tweet";

    /// <summary>
    /// Easily integrate a WebView in the game.
    /// </summary>
    [SerializeField]
    private Utils.WebViewComponent webview; 

    /// <summary>
    /// The text to be tweeted
    /// </summary>
    string tweetTexts; 

    /// <summary>
    /// Posts a tweet.
    /// </summary>
    public void ShareToTwitter()
    {
        // check for the right language
        LanguageLocalisation.SelectLanguageCode();

        // assign tweet text
        tweetTexts = GlobalAppInfoData.OneLink;
        webview.url = twitterAdres + "?text="
                                   + Escape(GlobalAppInfoData.GameName + " - " +
                                            LanguageLocalisation.GetLanguageText("JTFTranslations") + " : "
                                            + tweetTexts) +
                                   "&lang=" + LanguageLocalisation.StrLanguage;
        webview.ShowPage(); 
    }

    private string Escape(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
