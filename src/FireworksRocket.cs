/*
 * Flies a rocket sprite up to a random target point, bursts it once, then fades its light until
 * the object is destroyed. Awake scatters the start and target, can pick a random colour, and
 * pushes the colour to the light, the sprite and the explosion particles. Update then works as a
 * small state machine driven by the vertical gap to movePosition and the exploded flag: move,
 * explode once, then fade every frame. Explode also raises a screen shake and schedules Dispose
 * three seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireworksRocket : MonoBehaviour
{
    [SerializeField] private SpriteRenderer rocketRenderer;
    [SerializeField] private GameObject trail;
    [SerializeField] private GameObject explosion;

    [SerializeField] private List<ParticleSystem> childParticles = new List<ParticleSystem>();

    [SerializeField] private Light pointLight;

    [SerializeField] private float maxHeight;
    [SerializeField] private float minHeight;

    [SerializeField] private float speed;

    [SerializeField] private bool randomizeColor;
    [SerializeField] private Color color;

    [SerializeField] private bool randomizeStartPosition;

    [SerializeField] private PlaySound soundComponent;
    [SerializeField] private Utils.AudioAsset explosionSound;

    private bool exploded;
    private Vector3 movePosition;

	private bool initialized;

    public void SetRandomHeight(float min, float max)
    {
        minHeight = min;
        maxHeight = max;

        // Replaces only the target's y, measured from where the rocket is now; the x scatter
        // picked in Awake stays.
        movePosition.y = transform.position.y;
        movePosition.y += Random.Range(minHeight, maxHeight);
    }

    private void Reset()
    {
        rocketRenderer = GetComponent<SpriteRenderer>();

        ParticleSystem[] particles = explosion.gameObject.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particles.Length; i++)
        {
            childParticles.Add(particles[i]);
        }
    }

    void Awake()
    {
        Vector3 oldPos = transform.position;
        oldPos.z = 0;
        // The integer overload of Random.Range excludes its maximum, so the shift is a whole
        // number from -5 to 4.
        oldPos.x += Random.Range(-5, 5);
        transform.position = oldPos;

        movePosition = transform.position;

        movePosition.y += Random.Range(minHeight, maxHeight);
        movePosition.x += Random.Range(-5, 5);


        if (randomizeStartPosition)
        {
            // The target was already fixed above, so this ground shift moves only the launch
            // point, not where the rocket flies to.
            Vector3 groundPos = transform.position;
            groundPos.x += Random.Range(-10, 10);
            groundPos.y -= Random.Range(0, 2);
            transform.position = groundPos;
        }

        if (randomizeColor)
        {
            float r, g, b;

            // Each channel is a whole number from 0 to 99 divided by 100, giving 0 to 0.99 in
            // steps of 0.01.
            r = Random.Range(0, 100);
            r /= 100;
            g = Random.Range(0, 100);
            g /= 100;
            b = Random.Range(0, 100);
            b /= 100;
            color = new Color(g, r, b, 1);
        }

        pointLight.color = color;
        rocketRenderer.color = color;
        foreach (ParticleSystem p in childParticles)
        {
            Color c = color;
            c.a = .5f;
            p.startColor = c;
        }
    }

    void Update()
    {
        // Only the vertical gap decides arrival: with a target 6 units above, the rocket keeps
        // moving until it is within 1 unit in y, whatever its x distance.
        if (Mathf.Abs(transform.position.y - movePosition.y) > 1)
            Movement();
        else if (!exploded)
            Explode();
        else
            FadeLight();
    }

    private void Movement()
    {
        Vector3 dir = movePosition - transform.position;

        // Subtracting 90 degrees turns the sprite's up axis, rather than its right axis, toward
        // the target.
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;
        Quaternion newQuat = Quaternion.AngleAxis(angle, Vector3.forward);

        transform.rotation = Quaternion.Slerp(transform.rotation, newQuat, Time.deltaTime * speed);

        dir.Normalize();

        transform.position += dir * speed * Time.deltaTime;
    }

    private void Explode()
    {
        soundComponent.Play(explosionSound);
        exploded = true;
        rocketRenderer.enabled = false;
        trail.SetActive(false);
        explosion.SetActive(true);
        
        Utils.GlobalEvents.Invoke(new ShakeScreenEvent(.25f, Time.deltaTime));
        Invoke("Dispose", 3);
    }

    private void FadeLight()
    {
        Color lightColor = pointLight.color;
        // Each frame takes 0.01 off every positive channel, so a full white light goes dark after
        // about 100 frames.
        if (lightColor.b > 0) lightColor.b-= .01f;
        if (lightColor.g > 0) lightColor.g-= .01f;
        if (lightColor.r > 0) lightColor.r-= .01f;

        pointLight.color = lightColor;
    }

    private void Dispose()
    {
        Destroy(gameObject);
    }
}
