/*
 * Reveals configured objects as rounds are completed. Each OnShowItemEvent advances a round
 * counter, and entries for that round are switched to their activeSelf state after a delay, with
 * optional particles and an OnItemShowedEvent reply. Entries marked permanent are saved in
 * PlayerPrefs per gameboard, so on later loads Start applies them at once. When restartOnStartGame
 * is set, non-permanent entries are switched back on a wrong button or a new game.
 */
using System.Collections.Generic;

using UnityEngine;

namespace SimonSays
{
    public class SetActiveOnRoundCompleted : MonoBehaviour
    {
        #region SetActiveOnRoundCompleted Structs
        [System.Serializable]
        private struct Data
        {
            public int round;
            public GameObject gameObject;
            public GameObject instantiateParticles;
            public bool activeSelf;
            public bool permanent;
            private bool used;

            #region Used
            public bool Used
            {
                get
                {
                    return used;
                }
                set
                {
                    used = value;
                }
            }
            #endregion
        }
        #endregion

        #region SetActiveOnRoundCompleted Variables
        [SerializeField]
        private Data[] objects = null;
        [SerializeField]
        private bool restartOnStartGame = false;
        [SerializeField]
        private float delay = 0f;

        private List<Data> currentObjects = new List<Data>();
        private int round = 0;
        #endregion

        #region SetActiveOnRoundCompleted Monobehaviour Callbacks
        private void OnEnable()
        {
            Utils.GlobalEvents.AddListener<OnShowItemEvent>(OnShowItemEventHandler);
            Utils.GlobalEvents.AddListener<WrongButtonPressedEvent>(OnWrongButtonPressedEvent);
            Utils.GlobalEvents.AddListener<StartGameEvent>(OnStartGameEvent);
        }

        private void OnDisable()
        {
            Utils.GlobalEvents.RemoveListener<OnShowItemEvent>(OnShowItemEventHandler);
            Utils.GlobalEvents.RemoveListener<WrongButtonPressedEvent>(OnWrongButtonPressedEvent);
            Utils.GlobalEvents.RemoveListener<StartGameEvent>(OnStartGameEvent);
        }

        private void Start()
        {
            // Until revealed, each object is held in the opposite of its target state: an object
            // whose target is active starts inactive, and the reverse. If its saved key is 1, it
            // takes the target state at once and is marked used.
            for (int i = 0; i < objects.Length; i++)
            {
                if (PlayerPrefs.GetInt(objects[i].gameObject.name + "-" + GameboardStatus.currentGameboard) == 1)
                {
                    objects[i].gameObject.SetActive(objects[i].activeSelf);
                    objects[i].Used = true;
                }
                else if (objects[i].gameObject.activeInHierarchy && objects[i].activeSelf)
                {
                    objects[i].gameObject.SetActive(false);
                }
                else if (!objects[i].gameObject.activeInHierarchy && !objects[i].activeSelf)
                {
                    objects[i].gameObject.SetActive(true);
                }
            }
        }
        #endregion

        #region SetActiveOnRoundCompleted EventHandlers
        private void OnWrongButtonPressedEvent(WrongButtonPressedEvent evt)
        {
            // Restores only used, non-permanent entries to the opposite of their target state and
            // restarts the round count; without restartOnStartGame the counter keeps growing
            // across games.
            if (restartOnStartGame == true)
            {
                round = 0;
                for (int i = 0; i < objects.Length; i++)
                {
                    if (objects[i].Used && !objects[i].permanent)
                    {
                        objects[i].gameObject.SetActive(!objects[i].activeSelf);
                        objects[i].Used = false;
                    }
                }
            }
        }

        private void OnStartGameEvent(StartGameEvent evt)
        {
            if (restartOnStartGame == true)
            {
                round = 0;
                for (int i = 0; i < objects.Length; i++)
                {
                    if (objects[i].Used && !objects[i].permanent)
                    {
                        objects[i].gameObject.SetActive(!objects[i].activeSelf);
                        objects[i].Used = false;
                    }
                }
            }
        }

        private void OnShowItemEventHandler(OnShowItemEvent evt)
        {
            round++;
            for (int i = 0; i < objects.Length; i++)
            {
                // An unset key reads as 0, so only entries not yet saved as revealed are
                // processed. Several entries may share a round: two entries for round 3 give two
                // OnItemShowedEvents, two queued copies and two delayed UpdateObject calls.
                if (objects[i].round == round && PlayerPrefs.GetInt(objects[i].gameObject.name + "-" + GameboardStatus.currentGameboard) == 0)
                {
                    // Data is a struct, so the list holds a copy taken before Used is set;
                    // UpdateObject needs only its object and target state.
                    currentObjects.Add(objects[i]);
                    if (objects[i].instantiateParticles != null)
                    {
                        Instantiate(objects[i].instantiateParticles, objects[i].gameObject.transform.position, objects[i].instantiateParticles.transform.rotation);
                    }
                    // Writing through the array index changes the stored element, not a copy.
                    objects[i].Used = true;
                    if (objects[i].permanent)
                    {
                        PlayerPrefs.SetInt(objects[i].gameObject.name + "-" + GameboardStatus.currentGameboard, 1);
                    }
                    SendItemShowedEvent();
                    // Each delayed call takes the oldest queued entry, so entries are switched in
                    // the order they were queued.
                    Invoke("UpdateObject", delay);
                }
            }
        }
        #endregion

        #region SetActiveOnRoundCompleted Functions
        private void UpdateObject()
        {
            currentObjects[0].gameObject.SetActive(currentObjects[0].activeSelf);
            currentObjects.Remove(currentObjects[0]);
        }

        private void SendItemShowedEvent()
        {
            Utils.GlobalEvents.Invoke<OnItemShowedEvent>(new OnItemShowedEvent());
        }
        #endregion
    }
}
