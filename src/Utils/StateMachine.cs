/*
 * Sets the game going and moves it between screens. Each state pairs the type name of an event
 * with a screen, kept inactive as a template. On Awake it hides every template and shows the first.
 * Showing a screen makes a fresh copy of it, as loading it anew would, hands this machine to every
 * ICommunicant in the copy (inactive children too) and then activates it; hiding destroys the copy.
 * An event whose type name (full or short) a state holds hides the current screen and shows that
 * state's screen; other events, and events of the screen already shown, are ignored. A GameboardCompletionEvent
 * counts as a GoToMainMenuEvent.
 */
using System;
using UnityEngine;

namespace Utils
{
    public class StateMachine : MonoBehaviour, IEventDispatcher
    {
        [Serializable]
        public class State
        {
            [WeakResource(typeof(IEvent))]
            public string eventType;
            public GameObject screen;
        }

        [SerializeField]
        private State[] states;

        [SerializeField]
        private GameObject firstScreen;

        private GameObject currentScreen;
        private GameObject currentCopy;

        private void Awake()
        {
            foreach (State state in states)
            {
                state.screen.SetActive(false);
            }
            firstScreen.SetActive(false);
            Show(firstScreen);
        }

        private void OnEnable()
        {
            GlobalEvents.AddListener<GameboardCompletionEvent>(OnGameboardCompleted);
        }

        private void OnDisable()
        {
            GlobalEvents.RemoveListener<GameboardCompletionEvent>(OnGameboardCompleted);
        }

        public void Invoke<T>(T evt) where T : IEvent
        {
            Type type = evt.GetType();
            foreach (State state in states)
            {
                if (state.eventType == type.FullName || state.eventType == type.Name)
                {
                    if (state.screen != currentScreen)
                    {
                        currentCopy.SetActive(false);
                        Destroy(currentCopy);
                        Show(state.screen);
                    }
                    return;
                }
            }
        }

        private void Show(GameObject screen)
        {
            currentScreen = screen;
            currentCopy = Instantiate(screen) as GameObject;
            foreach (ICommunicant communicant in currentCopy.GetComponentsInChildren<ICommunicant>(true))
            {
                communicant.RegisterEventDispatcher(this);
            }
            currentCopy.SetActive(true);
        }

        private void OnGameboardCompleted(GameboardCompletionEvent evt)
        {
            Invoke(new StateEvents.GoToMainMenuEvent());
        }
    }
}
