/*
 * Holds the app's store, sharing and contact settings as serialized fields of a single asset. Each
 * setting is exposed as a read-only static property that reads through the ScriptableObjectManager
 * instance of this type, so no reference to the asset is needed. Values come from the asset as
 * edited in the inspector; the field initializers only fill a newly created asset.
 */
using UnityEngine;
using Utils;

public class GlobalAppInfoData : ScriptableObjectManager<GlobalAppInfoData>
{
    [Tooltip("Game Name")]
    [SerializeField]
    private string gameName = "GameName";

    [Tooltip("Onelink that links towards all the Playstores")]
    [SerializeField]
    private string onelink = "http://onelink.to/ID";

    [Tooltip("Image link to the image used for the facebook link")]
    [SerializeField]
    private string facebookImage;

    [Tooltip("The IOS AppID")]
    [SerializeField]
    private string iosAppID = "IOSAPPID";

    /// <summary>
    /// Per the tooltip, spaces in the Amazon store name are entered as hyphens; the value is
    /// returned exactly as stored, with no conversion here.
    /// </summary>
    [Tooltip("Name inside amazon store !!SPACES ARE: - !!")]
    [SerializeField]
    private string amazonAppName = "name-spacename-spacename";

    [Tooltip("Feedback Email")]
    [SerializeField]
    private string companyEmail = "info@evtetor.com";

    [Tooltip("The Amazon AppID")]
    [SerializeField]
    private string amazonAppID = "amazonAPPID";

    [Tooltip("The game bundle identifier")]
    [SerializeField]
    private string bundleIdentifier = "com.evtetorkids.GAME.GAME.VERSION";
     
    /// <summary>
    /// IsAmazon and IsTracking are false unless set on the asset.
    /// </summary>
    [Tooltip("Check if the game is built for Amazon")]
    [SerializeField]
    private bool isAmazon;

    [Tooltip("Checks wether or not to send google analytics data")]
    [SerializeField]
    private bool isTracking;

    /// <summary>
    /// Every getter goes through Instance, so reading any of these properties requires that
    /// instance to be resolvable.
    /// </summary>
    public static string GameName
    {
        get
        {
            return ScriptableObjectManager<GlobalAppInfoData>.Instance.gameName;
        }
    }

    public static string OneLink
    {
        get
        {
            return ScriptableObjectManager<GlobalAppInfoData>.Instance.onelink;
        }
    }

    public static string FacebookImage
    {
        get
        {
            return ScriptableObjectManager<GlobalAppInfoData>.Instance.facebookImage;
        }
    }

    public static string IosAppID
    {
        get
        {
            return ScriptableObjectManager<GlobalAppInfoData>.Instance.iosAppID;
        }
    }

    public static string AmazonAppName
    {
        get
        {
            return ScriptableObjectManager<GlobalAppInfoData>.Instance.amazonAppName;
        }
    }

    public static string CompanyEmail
    {
        get
        {
            return ScriptableObjectManager<GlobalAppInfoData>.Instance.companyEmail;
        }
    }

    public static string AmazonAppID
    {
        get
        {
            return ScriptableObjectManager<GlobalAppInfoData>.Instance.amazonAppID;
        }
    }

    public static string BundleIdentifier
    {
        get
        {
            return ScriptableObjectManager<GlobalAppInfoData>.Instance.bundleIdentifier;
        }
    }

    public static bool IsAmazon
    {
        get
        {
            return ScriptableObjectManager<GlobalAppInfoData>.Instance.isAmazon;
        }
    }

    public static bool IsTracking
    {
        get
        {
            return ScriptableObjectManager<GlobalAppInfoData>.Instance.isTracking;
        }
    }
}
