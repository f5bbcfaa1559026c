/*
 * Handles the Escape key: when it is released while no web view is open, it quits the application
 * in the main menu and otherwise dispatches a GoToMainMenuEvent.
 */
using UnityEngine;
using Utils;

public class ExitGame : MonoBehaviour, ICommunicant {

      private IEventDispatcher eventDispatcher;
      [SerializeField] private bool inMainMenu;
      private bool isLocked;

      void OnEnable()
      {
            GlobalEvents.AddListener<WebViewEvent>(LockExit);
      }

      void OnDisable()
      {
            GlobalEvents.RemoveListener<WebViewEvent>(LockExit);
      }

      /// <summary>
      /// Any key other than "Open" or "Closed" leaves the lock unchanged.
      /// </summary>
      void LockExit(WebViewEvent evt)
      {
            Debug.Log(evt.Key);
            if(evt.Key == "Open")
            {
                  isLocked = true;
            }
            else if(evt.Key == "Closed")
            {
                  isLocked = false;
            }
      }

      void Update() {
            if( Input.GetKeyUp (KeyCode.Escape) && !isLocked)
            {
                  if(inMainMenu)
                  {
                        Debug.Log("Quit Game");
                        Application.Quit();
                  }
                  else if(!inMainMenu)
                  {
                        Debug.Log("Exit Gameboard");
                        // RegisterEventDispatcher must have run first, since the dispatcher field
                        // is only set there.
                        eventDispatcher.Invoke(new StateEvents.GoToMainMenuEvent());
                  }
            }   
      }

      public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
      {
            this.eventDispatcher = eventDispatcher;
      }
}
