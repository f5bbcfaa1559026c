// Stand-in for Unity's ParticleSystem (UnityEngine), written for this project's scripts: state only,
// no particles. Play/Stop (with the child systems unless told otherwise), isPlaying, loop,
// startSize, startColor, and the emission and shape modules, which like Unity's write straight
// through to their system.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        public float startSize = 1f;
        public Color startColor = Color.white;

        [SerializeField] private float emissionRate = 10f;
        [SerializeField] private float shapeRadius = 1f;

        private bool playing;
        private float playStartTime;

        /// <summary>Playing from Play until Stop; a system that does not loop stops by itself after its duration.</summary>
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && Time.time - playStartTime >= duration)
                {
                    playing = false;
                }
                return playing;
            }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.playing = true;
                system.playStartTime = Time.time;
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.playing = false;
            }
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            if (withChildren)
            {
                return GetComponentsInChildren<ParticleSystem>();
            }
            return new ParticleSystem[] { this };
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public ShapeModule shape
        {
            get { return new ShapeModule(this); }
        }

        /// <summary>A view of the system's emission settings; setting a value changes the system.</summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve rate
            {
                get { return new MinMaxCurve(system.emissionRate); }
                set { system.emissionRate = value.constantMax; }
            }
        }

        /// <summary>A view of the system's emitter shape; setting a value changes the system.</summary>
        public struct ShapeModule
        {
            private readonly ParticleSystem system;

            internal ShapeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float radius
            {
                get { return system.shapeRadius; }
                set { system.shapeRadius = value; }
            }
        }

        /// <summary>A value that may vary over a particle's life; here always a constant.</summary>
        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;

            public MinMaxCurve(float constant)
            {
                constantMin = constant;
                constantMax = constant;
            }

            public float constant
            {
                get { return constantMax; }
                set { constantMin = value; constantMax = value; }
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }
    }
}
