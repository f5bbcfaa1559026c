/*
 * Defines an event-bus message carrying one key, set only by its constructor, that names the JSON
 * passed with a received event.
 */
namespace Utils
{
    /// <summary>
    /// WebView2_EventReceived イベント時に発行する EventBus
    /// </summary>
    public class WebViewEvent : IEvent
    {
        public string Key
        { 
            get;
            // The private setter keeps the key fixed once constructed, so receivers cannot alter
            // it.
            private set; 
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">引き渡すJSONのKEY</param>
        public WebViewEvent(string key)
        {
            // The key is stored unchecked, so a null or empty key passes through as given.
            Key = key;
        }
    }
}
