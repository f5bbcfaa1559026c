/*
 * Steers a particle emitter through a list of waypoint transforms and reports when it reaches the
 * end. Trigger rewinds to the first recorded position, resets the velocity and the waypoint
 * counter, and starts the emitter. Update then blends a steering velocity with a lerp toward the
 * current waypoint, and moves to the next waypoint when close enough. When the counter runs past
 * the last waypoint, the next Update stops the emitter, plays the arrival sound and death
 * particles, and raises onParticlesArrived. With loop set, the counter wraps instead and the path
 * never ends.
 */
using UnityEngine;
using Utils;

public class FollowPathParticles : MonoBehaviour {

    public delegate void OnParticlesArrived();
    public delegate void OnParticleFollowTriggered();
    [SerializeField] private ParticleSystem particles;

    [SerializeField] private ParticleSystem deathParticles;
    
    [SerializeField] private Transform[] path;
    [SerializeField] private float speed;
    [SerializeField] private bool loop;
    [SerializeField] private bool triggerOnEnable;

    [SerializeField] private bool stopOnArrive = true;

    [SerializeField] private AudioAsset startAudio;
    [SerializeField] private AudioAsset arrivedAudio;

    [SerializeField] private float mass = 50f;
   
    [SerializeField] private bool useSpecialEmission = true;

    [SerializeField] private float distanceToStop = .5f;

    public event OnParticlesArrived onParticlesArrived;
    public event OnParticleFollowTriggered onParticleFollowTriggered;

    private int counter;
    private bool isMoving;
    private Vector2 velocity;

    private Vector3 oldPosition = Vector3.zero;

    private AudioManager audioManager;

    private void OnEnable()
    {
        if (triggerOnEnable)
        {
            Trigger();
        }
    }

    private void Awake()
    {
        audioManager = Dependencies.Get<AudioManager>();
        // Starting the counter at the end keeps Update idle until Trigger resets it.
        counter = path.Length;
    }

    public void Trigger()
    {
        if (startAudio != null) audioManager.Play(startAudio, false);
        
        // Vector3.zero means no start has been recorded, so an emitter that begins at the origin
        // is recaptured on every trigger.
        if (oldPosition == Vector3.zero) oldPosition = transform.position;

        if (onParticleFollowTriggered != null) onParticleFollowTriggered();
        transform.position = oldPosition;
        velocity = new Vector2(-2f, -1f);
        counter = 0;
        isMoving = true;
        particles.loop = true;
        particles.Play(false);
    }
    
    private void Update()
    {
        if (counter < path.Length && isMoving)
        {
            // Skipped for the first waypoint, which has no previous one; the rate then stays at
            // whatever it was set to before.
            if (counter - 1 != -1 && useSpecialEmission)
            {
                if(Vector3.Distance(path[counter-1].position, path[counter].position) > 5)
                {
                    ParticleSystem.EmissionModule emission = particles.emission;
                    emission.rate = new ParticleSystem.MinMaxCurve(200);
                } else {
                    ParticleSystem.EmissionModule emission = particles.emission;
                    emission.rate = new ParticleSystem.MinMaxCurve(50);
                }
            }
            
            Vector2 target = (Vector2)path[counter].position;

            Vector2 dir = target - new Vector2(transform.position.x, transform.position.y);
            Vector2 desiredVelocity = dir.normalized * speed;
            Vector2 steering = desiredVelocity;

            // Each frame adds desiredVelocity / mass, so with speed 10 and mass 50 the velocity
            // grows by 0.2 toward the target per frame.
            velocity += steering / mass;
            transform.position += new Vector3(velocity.x, velocity.y, 0) * Time.deltaTime;

            transform.position = Vector3.Lerp(transform.position, path[counter].position, speed * Time.deltaTime);

            // This distance includes z, unlike the 2D steering above.
            if (Vector3.Distance(transform.position, path[counter].position) < distanceToStop)
            {
                counter++;
                
                if (loop && counter == path.Length) counter = 0;
            }
        }
        else if (isMoving)
        {
            isMoving = false;

            if (arrivedAudio != null) audioManager.Play(arrivedAudio, false);
            if (stopOnArrive) particles.Stop(false);
            if(deathParticles != null)
                deathParticles.Play(false);
            if (onParticlesArrived != null)
                onParticlesArrived();
        }
    }
}
