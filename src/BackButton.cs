/*
 * Drives a back button that, when clicked, plays a grow-and-shrink pulse, locks itself and runs a
 * Fade; when that fade completes it dispatches a GoToMainMenuEvent and starts a second fade that
 * is disposed on completion. Global WebViewEvent messages hide and lock the button while a web
 * view is open and restore it on close, and a BackButtonCompletionEvent keyed "Disable" also locks
 * it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class BackButton : Utils.Button , ICommunicant
{
      private IEventDispatcher eventDispatcher;

      [SerializeField] private Image myImage;

      private bool isLocked;
      Fade fade;
      private Vector3 oldScale;

      protected override void Awake()
      {
            base.Awake();
            // Kept so every click pulse starts from and returns to the same resting scale, even if
            // an earlier pulse was cut short.
            oldScale = transform.localScale;
      }

      void Start()
      {
            myImage = GetComponent<Image>();
      }

      void OnEnable()
      {
            wiggleRoom = 20f;
            GlobalEvents.AddListener<WebViewEvent>(DisableButton);
            GlobalEvents.AddListener<BackButtonCompletionEvent>(LockButton);
      }

      void OnDisable()
      {
            GlobalEvents.RemoveListener<WebViewEvent>(DisableButton);
            GlobalEvents.RemoveListener<BackButtonCompletionEvent>(LockButton);
      }

      void LockButton(BackButtonCompletionEvent evt)
      {
            // The OR-assignment can only set the lock; any other key leaves it as it is, and only
            // a web view "Closed" event clears it.
            isLocked |= evt.Key == "Disable";
      }

      void DisableButton(WebViewEvent evt)
      {
            Debug.Log(evt.Key);
            if (evt.Key == "Open")
            {
                  Color oldColor = myImage.color;
                  oldColor.a = 0f;
                  myImage.color = oldColor;
                  isLocked = true;
            }
            else if (evt.Key == "Closed")
            {
                  Color oldColor = myImage.color;
                  oldColor.a = 1f;
                  myImage.color = oldColor;
                  // Clearing here also releases a lock set by LockButton or by an earlier click.
                  isLocked = false;
            }
      }

      protected override void OnClick()
      {
            // FadeOut sets isLocked, so clicks after the first are ignored until a web view
            // closes.
            if (!isLocked)
            {
                  StartCoroutine(OnClickAnimation());
                  FadeOut();
            }
      }

      private IEnumerator OnClickAnimation()
      {
            bool loop = true;
            bool big = true;
            transform.localScale = oldScale;
            // Example: from a resting scale of 1, the pulse grows by 0.01 per frame toward 1.2,
            // about twenty frames, then shrinks by the same step back to 1.
            Vector3 bigScale = transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
            while (loop)
            {
                  if (transform.localScale != bigScale && big)
                  {
                        transform.localScale = transform.localScale + new Vector3(0.01f, 0.01f, 0.01f);
                  }
                  else if (big)
                  {
                        big = false;
                  }
                  else if (!big && transform.localScale != oldScale)
                  {
                        transform.localScale = transform.localScale - new Vector3(0.01f, 0.01f, 0.01f);
                  }
                  else
                  {
                        loop = false;
                  }
                  yield return new WaitForEndOfFrame();
            }
            yield break;
      }

      public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
      {
            this.eventDispatcher = eventDispatcher;
      }

      public void Dispose()
      {
            Unload();
      }

      public void Unload()
      {
            if (gameObject != null)
            {
                  Destroy(gameObject);
            }
      }

      void FadeOut()
      {
            isLocked = true;
            fade = new Fade();
            fade.Start(1, 1, true);
            fade.onFadeCompleteEvent += SendCompleteEvent;
      }

      private void SendCompleteEvent()
      {
            // Unsubscribing first lets the same Fade restart for the second pass without
            // re-entering this handler; the dispatcher must already be set through
            // RegisterEventDispatcher.
            fade.onFadeCompleteEvent -= SendCompleteEvent;
            fade.Start(0, 1, true);
            fade.onFadeCompleteEvent += DisposeFadeEvent;
            eventDispatcher.Invoke(new StateEvents.GoToMainMenuEvent());
      }

      private void DisposeFadeEvent()
      {
            // Runs when the second fade completes, ending the chain started by FadeOut.
            fade.Dispose();
      }
}
