/*
 * Keeps a serialized list of InventoryItem components; being in the list means the item is held.
 * Adding an item deactivates its GameObject, and removing it reactivates it. Each change calls the
 * item's own hook and then raises onItemAddedEvent or onItemRemovedEvent. Adding an item already
 * held, or removing one not held, does nothing and raises no event. InventorySpawner reads Items
 * to pick the items it takes out and places in the world.
 */
namespace Utils
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A class that represents the inventory.
    /// It's used to contain the different kinds of items the player picks up and uses which the game uses.
    /// Examples of items are: keys, batteries, oil and class materials.
    /// </summary>
    public class Inventory : MonoBehaviour
    {
        /// <summary>
        /// A delegate that is called when an item is added to the inventory.
        /// </summary>
        /// <param name="item">The item.</param>
        public delegate void OnItemAdded(InventoryItem item);

        /// <summary>
        /// A delegate that is called when an item is removed from the inventory.
        /// </summary>
        /// <param name="item">The item.</param>
        public delegate void OnItemRemoved(InventoryItem item);

        /// <summary>
        /// The event that is fired when an item is added to the inventory.
        /// </summary>
        public event OnItemAdded onItemAddedEvent = (item) => { };

        /// <summary>
        /// The event that is fired when an item is removed from the inventory.
        /// </summary>
        public event OnItemRemoved onItemRemovedEvent = (item) => { };

        /// <summary>
        /// The items currently in the inventory.
        /// </summary>
        [SerializeField]
        private List<InventoryItem> items;

        /* In most projects we want our items to be disabled on start,
         * but in some games you will want them enabled. */
        [SerializeField]
        private bool dissableOnStart = true;

        /// <summary>
        /// Gets the items currently in the inventory.
        /// </summary>
        public IEnumerable<InventoryItem> Items
        {
            get
            {
                // Returns the live list, so changing it while it is being enumerated throws;
                // InventorySpawner copies what it needs before it removes anything.
                return this.items;
            }
        }

        /// <summary>
        /// Gets the count of the items in the inventory.
        /// </summary>
        public int ItemCount
        {
            get
            {
                return this.items.Count;
            }
        }

        /* Disable all the items on start. */
        protected void Awake()
        {
            // Items placed in the list in the inspector start hidden, the same state AddItem gives
            // items added at run time.
            if (dissableOnStart == true)
            {
                foreach (InventoryItem item in this.items)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Adds an item to the inventory.
        /// </summary>
        /// <param name="item">The item.</param>
        public void AddItem(InventoryItem item)
        {
            if (this.items.Contains(item) == false)
            {
                this.items.Add(item);

                // The object is hidden before OnAddedToInventory and the listeners run, so they
                // already see it inactive.
                item.gameObject.SetActive(false);
                item.OnAddedToInventory();

                // Both events start with an empty handler, so they can be invoked without a null
                // check even when nothing is subscribed.
                this.onItemAddedEvent(item);
            }
        }

        /// <summary>
        /// Removes an item from the inventory.
        /// </summary>
        /// <param name="item">The item.</param>
        public void RemoveItem(InventoryItem item)
        {
            if (this.items.Contains(item) == true)
            {
                this.items.Remove(item);

                // Here the hook and listeners run before the object is reactivated, the reverse of
                // AddItem's order.
                item.OnRemovedFromInventory();
                this.onItemRemovedEvent(item);

                item.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Checks if the inventory has a given item
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if the inventory has it.</returns>
        public bool ContainsItem(InventoryItem item)
        {
            return this.items.Contains(item);
        }
    }
}
