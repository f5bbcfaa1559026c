// Stand-in for the Spine runtime's AnimationState, TrackEntry, Animation and Event (namespace Spine),
// written for this project's scripts: a list of animations (name, duration, timed events) that the
// host gives with AddAnimation, and tracks that play one animation each. Update(delta) moves every
// track on: an event fires as the track's time passes its time, Complete fires each time the
// animation's duration is reached (once for one that does not loop). Nothing is posed or drawn.
using System;
using System.Collections.Generic;

namespace Spine
{
    [Serializable]
    public class EventData
    {
        public string name;

        public string Name
        {
            get { return name; }
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>An event fired by an animation at a time.</summary>
    public class Event
    {
        private readonly EventData data;
        private readonly float time;

        public Event(float time, EventData data)
        {
            this.time = time;
            this.data = data;
        }

        public EventData Data
        {
            get { return data; }
        }

        public float Time
        {
            get { return time; }
        }

        public override string ToString()
        {
            return data.Name;
        }
    }

    [Serializable]
    public class Animation
    {
        public string name;
        public float duration;
        public List<EventData> events = new List<EventData>();   // in time order
        public List<float> eventTimes = new List<float>();       // matching events

        public string Name
        {
            get { return name; }
        }

        public float Duration
        {
            get { return duration; }
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>One animation playing on a track.</summary>
    public class TrackEntry
    {
        internal float lastTime = -1f;   // track time at the previous update; -1 before the first

        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        public int TrackIndex { get; private set; }
        public Animation Animation { get; private set; }
        public bool Loop { get; private set; }

        /// <summary>Seconds since the entry started.</summary>
        public float TrackTime { get; internal set; }

        public override string ToString()
        {
            return Animation.Name;
        }
    }

    [Serializable]
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

        /// <summary>An entry reached its animation's duration (each loop for a looping one).</summary>
        [field: NonSerialized] public event TrackEntryDelegate Complete;
        /// <summary>An entry's animation passed one of its events.</summary>
        [field: NonSerialized] public event TrackEntryEventDelegate Event;

        public List<Animation> animations = new List<Animation>();

        [NonSerialized] private List<TrackEntry> tracks;

        private List<TrackEntry> Tracks
        {
            get
            {
                if (tracks == null)
                {
                    tracks = new List<TrackEntry>();
                }
                return tracks;
            }
        }

        /// <summary>
        /// Host API: adds an animation of that name lasting duration seconds, with named events at the
        /// given times (seconds from its start).
        /// </summary>
        public Animation AddAnimation(string name, float duration, params (string name, float time)[] events)
        {
            Animation animation = new Animation();
            animation.name = name;
            animation.duration = duration;
            List<(string name, float time)> sorted = new List<(string name, float time)>(events);
            sorted.Sort((x, y) => x.time.CompareTo(y.time));
            foreach ((string name, float time) e in sorted)
            {
                EventData data = new EventData();
                data.name = e.name;
                animation.events.Add(data);
                animation.eventTimes.Add(e.time);
            }
            animations.Add(animation);
            return animation;
        }

        private Animation FindAnimation(string animationName)
        {
            foreach (Animation animation in animations)
            {
                if (animation.name == animationName)
                {
                    return animation;
                }
            }
            return null;
        }

        /// <summary>Plays the named animation on the track from its start, replacing what played there; an unknown name throws.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = FindAnimation(animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName, "animationName");
            }
            while (Tracks.Count <= trackIndex)
            {
                Tracks.Add(null);
            }
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop);
            Tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>The entry playing on the track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < Tracks.Count ? Tracks[trackIndex] : null;
        }

        /// <summary>Moves every track on by delta seconds, firing the events and completions passed.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < Tracks.Count; i++)
            {
                TrackEntry entry = Tracks[i];
                if (entry == null)
                {
                    continue;
                }
                float from = entry.lastTime;
                float to = entry.TrackTime + delta;
                entry.TrackTime = to;
                entry.lastTime = to;
                Advance(entry, from, to);
            }
        }

        // Fires what the entry passed going from track time `from` (exclusive; -1 at the start) to `to`
        // (inclusive), in time order, stopping as soon as a handler replaced the entry.
        private void Advance(TrackEntry entry, float from, float to)
        {
            Animation animation = entry.Animation;
            float duration = animation.duration;
            if (duration <= 0f)
            {
                for (int e = 0; e < animation.events.Count && from < 0f; e++)
                {
                    if (!Fire(entry, animation, e))
                    {
                        return;
                    }
                }
                if (entry.Loop || from < 0f)
                {
                    FireComplete(entry);
                }
                return;
            }

            // The passes of the animation that this step touches: the first, or the one `from` is in,
            // up to the one `to` is in (a non-looping animation has one pass).
            int firstPass = from < 0f ? 0 : (int)Math.Floor(from / duration);
            int lastPass = entry.Loop ? (int)Math.Floor(to / duration) : 0;
            for (int pass = firstPass; pass <= lastPass; pass++)
            {
                float passStart = pass * duration;
                for (int e = 0; e < animation.events.Count; e++)
                {
                    float time = passStart + animation.eventTimes[e];
                    if (time > from && time <= to)
                    {
                        if (!Fire(entry, animation, e))
                        {
                            return;
                        }
                    }
                }
                float passEnd = passStart + duration;
                if (passEnd > from && passEnd <= to)
                {
                    if (!FireComplete(entry))
                    {
                        return;
                    }
                }
            }
        }

        // Fires the animation's event e; false once the entry no longer plays on its track.
        private bool Fire(TrackEntry entry, Animation animation, int e)
        {
            if (Event != null)
            {
                Event(entry, new Spine.Event(animation.eventTimes[e], animation.events[e]));
            }
            return GetCurrent(entry.TrackIndex) == entry;
        }

        private bool FireComplete(TrackEntry entry)
        {
            if (Complete != null)
            {
                Complete(entry);
            }
            return GetCurrent(entry.TrackIndex) == entry;
        }
    }
}
