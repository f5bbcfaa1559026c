/*
 * Handles each spawn from the base spawner by activating the item and moving it straight to the
 * spawn point's position. It listens only while enabled.
 */
namespace Utils
{
    using UnityEngine;
    public class InstantInventorySpawner : InventorySpawner
    {
        protected void OnEnable()
        {
            this.onItemSpawnedEvent += this.OnItemSpawnedEvent;
        }

        protected void OnDisable()
        {
            this.onItemSpawnedEvent -= this.OnItemSpawnedEvent;
        }

        private void OnItemSpawnedEvent(InventoryItem item, Transform point)
        {
            item.gameObject.SetActive(true);
            item.transform.position = point.position;
        }
    }
}
