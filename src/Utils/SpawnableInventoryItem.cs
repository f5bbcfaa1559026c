namespace Utils
{
    using UnityEngine;

    /// <summary>
    /// A class that represents an item in the inventory.
    /// It's used to contain the different kinds of items the player picks up and uses.
    /// Examples of items are: keys, batteries, oil and class materials, etc.
    /// </summary>
    /// <remarks>
    /// This class contains virtual methods that can be overwritten.
    /// These methods are:
    /// OnAddedToInventory()
    /// OnRemovedFromInventory()
    /// </remarks>
    public abstract class SpawnableInventoryItem : InventoryItem
    {
        /// <summary>
        /// The method that is called when the item is spawned.
        /// </summary>
        /// <param name="location">The location the item is spawned.</param>
        public virtual void OnSpawned(Transform location)
        {

        }
    }
}
