// Stand-in for the Spine runtime's Skeleton, Slot and Attachment (namespace Spine), written for this
// project's scripts: a skeleton is its slots, each with the attachments it may show, the setup one
// and the one shown now, plus the tint r g b a. There are no bones and nothing is drawn. The host
// gives a skeleton its slots with AddSlot.
using System;
using System.Collections.Generic;

namespace Spine
{
    [Serializable]
    public class Attachment
    {
        public string name;

        public Attachment()
        {
        }

        public Attachment(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        public override string ToString()
        {
            return name;
        }
    }

    [Serializable]
    public class Slot
    {
        public string name;
        public List<Attachment> attachments = new List<Attachment>();
        public int setupIndex = -1;     // the setup attachment, -1 for none
        public int currentIndex = -1;   // the attachment shown now, -1 for none

        public string Name
        {
            get { return name; }
        }

        /// <summary>The attachment shown now, or null.</summary>
        public Attachment Attachment
        {
            get { return currentIndex < 0 ? null : attachments[currentIndex]; }
        }

        internal int IndexOf(string attachmentName)
        {
            for (int i = 0; i < attachments.Count; i++)
            {
                if (attachments[i].name == attachmentName)
                {
                    return i;
                }
            }
            return -1;
        }

        public override string ToString()
        {
            return name;
        }
    }

    [Serializable]
    public class Skeleton
    {
        public float r = 1f;
        public float g = 1f;
        public float b = 1f;
        public float a = 1f;

        public List<Slot> slots = new List<Slot>();

        /// <summary>
        /// Host API: adds a slot that may show the given attachments; the first one (or none) is the
        /// setup attachment and is shown from the start.
        /// </summary>
        public Slot AddSlot(string slotName, params string[] attachmentNames)
        {
            Slot slot = new Slot();
            slot.name = slotName;
            foreach (string attachmentName in attachmentNames)
            {
                slot.attachments.Add(new Attachment(attachmentName));
            }
            slot.setupIndex = attachmentNames.Length > 0 ? 0 : -1;
            slot.currentIndex = slot.setupIndex;
            slots.Add(slot);
            return slot;
        }

        /// <summary>The slot of that name, or null.</summary>
        public Slot FindSlot(string slotName)
        {
            foreach (Slot slot in slots)
            {
                if (slot.name == slotName)
                {
                    return slot;
                }
            }
            return null;
        }

        /// <summary>The named attachment of the named slot, or null when either is unknown; a null attachment name throws.</summary>
        public Attachment GetAttachment(string slotName, string attachmentName)
        {
            if (attachmentName == null)
            {
                throw new ArgumentNullException("attachmentName", "attachmentName cannot be null.");
            }
            Slot slot = FindSlot(slotName);
            if (slot == null)
            {
                return null;
            }
            int index = slot.IndexOf(attachmentName);
            return index < 0 ? null : slot.attachments[index];
        }

        /// <summary>Shows the named attachment in the slot, or nothing when attachmentName is null; unknown names throw.</summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            Slot slot = FindSlot(slotName);
            if (slot == null)
            {
                throw new Exception("Slot not found: " + slotName);
            }
            if (attachmentName == null)
            {
                slot.currentIndex = -1;
                return;
            }
            int index = slot.IndexOf(attachmentName);
            if (index < 0)
            {
                throw new Exception("Attachment not found: " + attachmentName + ", for slot: " + slotName);
            }
            slot.currentIndex = index;
        }

        /// <summary>Every slot back to its setup attachment.</summary>
        public void SetToSetupPose()
        {
            foreach (Slot slot in slots)
            {
                slot.currentIndex = slot.setupIndex;
            }
        }
    }
}
