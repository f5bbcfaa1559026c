/*
 * Keeps one slot per spawn point and, every frame, fills each empty slot from the linked
 * Inventory. It takes a random spawnable item out of the inventory, which reactivates it, then
 * calls the item's OnSpawned and raises onItemSpawnedEvent with the slot's transform. A slot stays
 * taken until ReplaceItem clears it; the next Update then refills it from whatever the inventory
 * holds. Subclasses decide through the event how a spawned item is placed.
 */
namespace Utils
{
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class InventorySpawner : MonoBehaviour
    {
        /// <summary>
        /// The event that is fired when an item is spawned.
        /// </summary>
        public event OnItemSpawned onItemSpawnedEvent = (item, location) => { };

        [SerializeField]
        protected Inventory inventory;

        [SerializeField]
        protected Transform[] spawnPoints;

        /// <summary>
        /// Built in Awake with one slot per spawnPoints entry, in the same order.
        /// </summary>
        private Element[] elements;

        protected virtual void Awake()
        {
            this.elements = new Element[this.spawnPoints.Length];
            for (int i = 0; i < this.elements.Length; i++)
            {
                this.elements[i] = new Element();
                this.elements[i].location = this.spawnPoints[i];
            }
        }

        protected virtual void Update()
        {
            foreach (Element e in this.elements)
            {
                // Empty slots are retried every frame; while the inventory holds no spawnable
                // item, the slot stays empty.
                if (e.item == null)
                {
                    this.SpawnItem(e);
                }
            }
        }

        public void ReplaceItem(SpawnableInventoryItem item)
        {
            foreach (Element e in this.elements)
            {
                if (e.item == item)
                {
                    // Only the first slot holding this item is cleared; the item itself is not
                    // touched or put back into the inventory here.
                    e.item = null;
                    break;
                }
            }
        }

        private void SpawnItem(Element element)
        {
            List<SpawnableInventoryItem> items = this.GenerateAvailableItems();
            if (items.Count > 0)
            {
                // Integer Random.Range excludes the upper bound, so the index runs from 0 to
                // Count-1; three available items give index 0, 1 or 2.
                SpawnableInventoryItem item = items[Random.Range(0, items.Count)];
                if (item != null)
                {
                    element.item = item;
                    // Removing the item reactivates it and keeps it from being chosen for another
                    // slot until it is added back.
                    this.inventory.RemoveItem(element.item);

                    item.OnSpawned(element.location);
                    this.onItemSpawnedEvent(element.item, element.location);
                }
            }
        }

        private List<SpawnableInventoryItem> GenerateAvailableItems()
        {
            List<SpawnableInventoryItem> availableItems = new List<SpawnableInventoryItem>();
            foreach (InventoryItem i in this.inventory.Items)
            {
                // IsSubclassOf is true only for strict subclasses, which covers every concrete
                // item because SpawnableInventoryItem is abstract.
                if (i.GetType().IsSubclassOf(typeof(SpawnableInventoryItem)))
                {
                    availableItems.Add(i as SpawnableInventoryItem);
                }
            }

            return availableItems;
        }

        /// <summary>
        /// The delegate that is called when an item is spawned.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="location">The location where the item is spawned.</param>
        public delegate void OnItemSpawned(SpawnableInventoryItem item, Transform location);

        /// <summary>
        /// A class that wraps a spawnable item.
        /// </summary>
        private class Element
        {
            /// <summary>
            /// The item.
            /// </summary>
            public SpawnableInventoryItem item;

            /// <summary>
            /// The location of the item.
            /// </summary>
            public Transform location;
        }
    }
}
