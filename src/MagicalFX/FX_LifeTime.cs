/*
 * Removes the object after LifeTime seconds. With no SpawnAfterDead it passes the delay to Unity's
 * Destroy; with one it polls the clock, then spawns that prefab at the object's last position
 * using the prefab's own rotation.
 */
using UnityEngine;

namespace MagicalFX
{
    public class FX_LifeTime : MonoBehaviour
    {
        public float LifeTime = 3.0f;
        public GameObject SpawnAfterDead;
        private float timeTemp;

        // Use this for initialization
        private void Start()
        {
            if (SpawnAfterDead == null) Destroy(gameObject, LifeTime); else timeTemp = Time.time;
        }

        // Update is called once per frame
        private void Update()
        {
            if (SpawnAfterDead != null && Time.time > timeTemp + LifeTime)
            {
                Destroy(gameObject);
                Instantiate(SpawnAfterDead, transform.position, SpawnAfterDead.transform.rotation);
            }
        }
    }
}
