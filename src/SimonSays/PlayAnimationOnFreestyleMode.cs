/*
 * Shows one animation while free-play mode runs and redirects completion handlers to it. The start
 * event plays the entry, swaps each PlayAnimationOnComplete key for the entry's key while saving
 * the old ones, and disables the listed behaviours. The stop event restores the keys and
 * re-enables the behaviours. The component listens for these events only while it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace SimonSays
{
    public class PlayAnimationOnFreestyleMode : MonoBehaviour
    {
        [SerializeField]
        private AnimationController animationController;

        [SerializeField]
        private AnimationEntry animationEntry;

        [SerializeField]
        private PlayAnimationOnComplete[] animationsOnComplete;

        [SerializeField]
        private MonoBehaviour[] behavioursToDeactivate;

        /// <summary>
        /// Holds the saved keys in the same order as animationsOnComplete. A stop must follow its
        /// matching start, with the array unchanged in between.
        /// </summary>
        private List<string> oldKeys = new List<string>();

        private void OnEnable()
        {
            GlobalEvents.AddListener<StartFreestyleEvent>(OnStartFreestyleEvent);
            GlobalEvents.AddListener<StopFreestyleEvent>(OnStopFreestyleEvent);
        }

        private void OnDisable()
        {
            GlobalEvents.RemoveListener<StartFreestyleEvent>(OnStartFreestyleEvent);
            GlobalEvents.RemoveListener<StopFreestyleEvent>(OnStopFreestyleEvent);
        }
        
        private void OnStartFreestyleEvent(StartFreestyleEvent evt)
        {
            animationController.Play(animationEntry.Key);

            for (int i = 0; i < animationsOnComplete.Length; i++)
            {
                oldKeys.Add(animationsOnComplete[i].Key);
                animationsOnComplete[i].SetKey(animationEntry.Key);
            }

            for (int i = 0; i < behavioursToDeactivate.Length; i++)
            {
                behavioursToDeactivate[i].enabled = false;
            }
        }

        private void OnStopFreestyleEvent(StopFreestyleEvent evt)
        {
            // Walks backward so that RemoveAt(i) drops the last saved key without shifting the
            // keys still to be restored.
            for (int i = animationsOnComplete.Length - 1; i >= 0; i--)
            {
                animationsOnComplete[i].SetKey(oldKeys[i]);
                oldKeys.RemoveAt(i);
            }

            for (int i = 0; i < behavioursToDeactivate.Length; i++)
            {
                behavioursToDeactivate[i].enabled = true;
            }
        }
    }
}
