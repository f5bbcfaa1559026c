/*
 * Counts SimonSays rounds and swaps character attachments at configured rounds. Each
 * OnShowItemEvent advances the round; every Data entry for that round can spawn magical particles,
 * is queued, raises an OnItemShowedEvent and schedules UpdateSlot after the delay, which applies
 * the oldest queued entry through the SlotsChanger. A wrong button or a game start, when
 * restartOnStartGame is set, resets the round, drops pending swaps and restores the skeleton's
 * setup pose, with smoke after round four.
 */
using System;
using UnityEngine;
using Utils;
using System.Collections.Generic;

public class ChangeSlotOnRoundCompleted : MonoBehaviour
{
      private const string SMOKEPARTICLEPATH = "SmokeParticles";
      private const string MAGICALPARTICLEPATH = "MagicalParticles";
      private const string MAGICALPARTICLESMALLPATH = "MagicalParticlesSmall";
      [SerializeField] private SlotsChanger slotChanger;
      [SerializeField] private Transform characterTransform;
      [SerializeField] private Data[] slots;
      [SerializeField] private bool restartOnStartGame;
      [SerializeField] private bool useSmokeParticles;
      [SerializeField] private bool useMagicalParticles;
      [SerializeField] private float delay;
      /// <summary>
      /// Counts show-item events since the last reset; the first event makes it 1, so Data rounds
      /// are 1-based.
      /// </summary>
      private int round = 0;
      private GameObject smokeParticles;
      private GameObject magicalParticles;
      private GameObject smallMagicalParticles;
      private List<Data> currentSlots = new List<Data>();


      void OnEnable()
      {
            GlobalEvents.AddListener<SimonSays.OnShowItemEvent>(OnShowItemEventHandler);
            GlobalEvents.AddListener<SimonSays.WrongButtonPressedEvent>(OnWrongButtonPressedEvent);
            GlobalEvents.AddListener<SimonSays.StartGameEvent>(OnStartGameEvent);
            if(useSmokeParticles)
                  smokeParticles = Resources.Load(SMOKEPARTICLEPATH, typeof(GameObject)) as GameObject;
            if ( useMagicalParticles )
            {
                  magicalParticles = Resources.Load( MAGICALPARTICLEPATH, typeof( GameObject ) ) as GameObject;
                  smallMagicalParticles = Resources.Load( MAGICALPARTICLESMALLPATH, typeof( GameObject ) ) as GameObject;
            }
      }

      void OnDisable()
      {
            GlobalEvents.RemoveListener<SimonSays.OnShowItemEvent>(OnShowItemEventHandler);
            GlobalEvents.RemoveListener<SimonSays.WrongButtonPressedEvent>(OnWrongButtonPressedEvent);
            GlobalEvents.RemoveListener<SimonSays.StartGameEvent>(OnStartGameEvent);
      }

      private void OnShowItemEventHandler(SimonSays.OnShowItemEvent evt)
      {
            round++;
            for ( int i = 0; i < slots.Length; i++ )
            {
                  if ( slots[i].round == round )
                  {
                        if ( useMagicalParticles )
                        {
                              // Entries with a spawn point get the small effect at that point; the
                              // others get the large one at the world origin.
                              if ( slots[i].magicParticlesSpawn != null )
                                    Instantiate( smallMagicalParticles, slots[i].magicParticlesSpawn.transform.position, smallMagicalParticles.transform.rotation );
                              else
                                    Instantiate( magicalParticles, Vector3.zero, magicalParticles.transform.rotation );
                        }
                        // Each match adds one entry and one delayed UpdateSlot call, so calls and
                        // entries pair up first in, first out; a round with no matching entry
                        // raises no OnItemShowedEvent.
                        currentSlots.Add(slots[i]);
                        // slots is an array of structs, so setting Used through the index changes
                        // the stored element itself.
                        slots[i].Used = true;
                        SendItemShowedEvent();
                        Invoke("UpdateSlot", delay);
                  }
            }
      }

      private void UpdateSlot()
      {
            slotChanger.ActivateSlot( currentSlots[0].slotName, currentSlots[0].attachmentName );
            // Drops the entry just applied so the next pending call takes the following one.
            currentSlots.Remove(currentSlots[0]);
      }

      private void SendItemShowedEvent()
      {
            GlobalEvents.Invoke<SimonSays.OnItemShowedEvent>(new SimonSays.OnItemShowedEvent());
      }

      private void OnWrongButtonPressedEvent(SimonSays.WrongButtonPressedEvent evt)
      {
            if(restartOnStartGame)
            {
                  // Smoke plays only when the reset ends a run of more than four rounds.
                  if(useSmokeParticles && round > 4)
                        Instantiate(smokeParticles, Vector3.zero, smokeParticles.transform.rotation);
                  round = 0;
                  // Pending calls are cancelled before the queue is cleared, so no later
                  // UpdateSlot reads an empty list.
                  CancelInvoke("UpdateSlot");
                  currentSlots.Clear();
                  slotChanger.RemoveAllChangedSlots();
            }
      }

      private void OnStartGameEvent(SimonSays.StartGameEvent evt)
      {
            if(restartOnStartGame)
            {
                  if(useSmokeParticles && round > 4)
                        Instantiate(smokeParticles, Vector3.zero, smokeParticles.transform.rotation);
                  round = 0;
                  CancelInvoke("UpdateSlot");
                  currentSlots.Clear();
                  slotChanger.RemoveAllChangedSlots();
            }
      }

      /// <summary>
      /// Serializable so the slots array can be edited in the Inspector.
      /// </summary>
      [Serializable]
      private struct Data
      {
            public int round;
            public string slotName;
            public string attachmentName;
            public Transform magicParticlesSpawn;
            private bool used;

            public bool Used
            {
                  get { return used; }
                  set { used = value; }
            }
      }
}
