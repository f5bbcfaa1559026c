/*
 * Plays a character's animations on the Spine skeleton beside it, on track 0 without looping.
 * Play(key) plays the child AnimationEntry with that key, or the skeleton animation of that name
 * when no entry has it. Starting raises OnAnimationBegin, calls OnStart of the entry's
 * AnimationComponents and sends AnimationStartEvent(key) on this object's LocalEvents. When the
 * animation completes it raises OnAnimationEnd, sends AnimationStopEvent(key) and calls OnStop of
 * the entry's components, which may play the next animation. An animation that is replaced before
 * it completes sends nothing. Events keyed in the skeleton's animations go out as global
 * AnimationEvents with their names.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Utils
{
    public class AnimationController : MonoBehaviour
    {
        public event Action OnAnimationBegin;

        public event Action OnAnimationEnd;

        private SkeletonAnimation skeletonAnimation;

        /// <summary>
        /// The LocalEvents on this object, or null when it has none.
        /// </summary>
        private LocalEvents localEvents;

        private string animationName;

        private AnimationEntry currentEntry;

        private TrackEntry currentTrackEntry;

        /// <summary>
        /// The key of the animation played last.
        /// </summary>
        public string AnimationName
        {
            get
            {
                return animationName;
            }
        }

        /// <summary>
        /// The duration in seconds of the animation played last, or 0 before the first Play.
        /// </summary>
        public float AnimationLength
        {
            get
            {
                if (currentTrackEntry == null)
                {
                    return 0f;
                }

                return currentTrackEntry.Animation.Duration;
            }
        }

        private void Awake()
        {
            skeletonAnimation = GetComponent<SkeletonAnimation>();
            localEvents = GetComponent<LocalEvents>();

            skeletonAnimation.AnimationState.Complete += OnComplete;
            skeletonAnimation.AnimationState.Event += OnEvent;
        }

        public void Play(string key)
        {
            AnimationEntry entry = FindEntry(key);

            currentEntry = entry;
            animationName = key;
            currentTrackEntry = skeletonAnimation.AnimationState.SetAnimation(0, entry != null ? entry.Animation : key, false);

            if (OnAnimationBegin != null)
            {
                OnAnimationBegin();
            }

            if (entry != null)
            {
                foreach (AnimationComponent component in entry.GetComponents<AnimationComponent>())
                {
                    component.OnStart(this, localEvents);
                }
            }

            if (localEvents != null)
            {
                localEvents.Invoke(new AnimationStartEvent(key));
            }
        }

        private AnimationEntry FindEntry(string key)
        {
            foreach (AnimationEntry entry in GetComponentsInChildren<AnimationEntry>())
            {
                if (entry.Key == key)
                {
                    return entry;
                }
            }

            return null;
        }

        private void OnComplete(TrackEntry trackEntry)
        {
            if (trackEntry != currentTrackEntry)
            {
                return;
            }

            // Kept before the handlers run, since a handler may play the next animation.
            string key = animationName;
            AnimationEntry entry = currentEntry;

            if (OnAnimationEnd != null)
            {
                OnAnimationEnd();
            }

            if (localEvents != null)
            {
                localEvents.Invoke(new AnimationStopEvent(key));
            }

            if (entry != null)
            {
                foreach (AnimationComponent component in entry.GetComponents<AnimationComponent>())
                {
                    component.OnStop(this, localEvents);
                }
            }
        }

        private void OnEvent(TrackEntry trackEntry, Spine.Event e)
        {
            GlobalEvents.Invoke(new AnimationEvent(e.Data.Name));
        }
    }
}
