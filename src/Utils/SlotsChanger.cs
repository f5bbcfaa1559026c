using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

namespace Utils
{
      ///<summary> A class for changing slots <see href="http://en.esotericsoftware.com/spine-slot-overrides">Esoteric Docs - Attachment Overrides</see>. </summary>
      public class SlotsChanger : MonoBehaviour
      {
            [SerializeField] private SkeletonAnimation mySkeletonAnimation;
            private Spine.Skeleton mySkeleton;
            [SerializeField] private AnimationController myAnimController;
            private List<string> allSlots = new List<string>();
            private List<string> allAttachments = new List<string>();

            private void Reset()
            {
                  myAnimController = GetComponent<AnimationController>();
                  mySkeletonAnimation = GetComponent<SkeletonAnimation>();
            }

            private void OnEnable()
            {
                  mySkeleton = mySkeletonAnimation.Skeleton;
                  myAnimController.OnAnimationBegin += ReSetAttachments;
            }

            private void OnDisable()
            {
                  myAnimController.OnAnimationBegin -= ReSetAttachments;
            }

            ///<param name="chosenSlot">The slot to change.</param>
            ///<param name="chosenAttachment">The attachment to set, or null / "null" to clear the slot.</param>
            ///<param name="element">The caller, used for logging.</param>
            ///<summary>Stores a slot and attachment pair and applies all stored pairs.</summary>
            public void ActivateSlot(string chosenSlot, string chosenAttachment, MonoBehaviour element = null)
            {
                  if (DebugUtil.ShowDebugs)
                  {
                        Debug.Log("[SlotChanger] Activating Attachment on: " + gameObject.name + " Fired from: " + element);
                  }

                  if (chosenAttachment == string.Empty || chosenAttachment == "null")
                  {
                        chosenAttachment = null;
                  }

                  if (mySkeleton.FindSlot(chosenSlot) != null && (chosenAttachment == null || mySkeleton.GetAttachment(chosenSlot, chosenAttachment) != null))
                  {
                        allSlots.Add(chosenSlot);
                        allAttachments.Add(chosenAttachment);
                        ReSetAttachments();
                  }
                  else
                  {
                        Debug.LogException(new ArgumentException("[SlotChanger] Invalid Slot or Attachment in Current Element: " + element));
                  }
            }

            /// <summary>Called to reapply all changed Slots and Attachments when an animation begins. <para/> Can be called manually as well, which would reapply all changed Slots and Attachments </summary>
            public void ReSetAttachments()
            {
                  Debug.Log("[SlotChanger] Resetting Attachments on: " + gameObject.name);
                  for (int i = 0; i < allSlots.Count; i++)
                  {
                        mySkeleton.SetAttachment(allSlots[i], allAttachments[i]);
                  }
            }

            public void RemoveAllChangedSlots()
            {
                  mySkeleton.SetToSetupPose();
                  allSlots.Clear();
                  allAttachments.Clear();
            }
      }
}
