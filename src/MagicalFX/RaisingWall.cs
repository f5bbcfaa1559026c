/*
 * Spawns one Skill copy Distance ahead of the object and Offset to its side, turned to face the
 * object's right axis. This happens once, at start.
 */
using UnityEngine;

namespace MagicalFX
{
    public class RaisingWall : MonoBehaviour
    {
        public GameObject Skill;
        public float Offset = -7;
        public float Distance = 2;

        // Use this for initialization
        private void Start()
        {
            if (Skill != null)
            {
                var spawner = Skill.GetComponent<FX_SpawnDirection>();
                // Shifts the spawn left by half of Number, truncated: Number 5 gives 2.5, which
                // truncates to 2, so Offset becomes -2.
                if (spawner) Offset = -(int)(spawner.Number / 2f);
            }
            Raising();
        }

        private void Raising()
        {
            if (Skill != null)
            {
                var skillTemp = (GameObject)Instantiate(Skill, transform.position + transform.forward * Distance + transform.right * Offset, Skill.transform.rotation);
                skillTemp.transform.forward = transform.right;
            }
        }
    }
}
