/*
 * Events of the AnimationController: the start and stop of the animation with a key (on its
 * LocalEvents) and a named event of the skeleton animation (on GlobalEvents).
 */
namespace Utils
{
    public class AnimationStartEvent : IEvent
    {
        public string Key { get; private set; }

        public AnimationStartEvent(string key)
        {
            Key = key;
        }
    }

    public class AnimationStopEvent : IEvent
    {
        public string Key { get; private set; }

        public AnimationStopEvent(string key)
        {
            Key = key;
        }
    }

    public class AnimationEvent : IEvent
    {
        public string Name { get; private set; }

        public AnimationEvent(string name)
        {
            Name = name;
        }
    }
}
