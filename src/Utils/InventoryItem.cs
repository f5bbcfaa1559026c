namespace Utils
{
    using UnityEngine;

    /// <summary>
    /// A class that represents an item in the inventory.
    /// It's used to contain the different kinds of items the player picks up and uses.
    /// Examples of items are: keys, batteries, oil and class materials, etc.
    /// </summary>
    public abstract class InventoryItem : MonoBehaviour
    {
        /// <summary>
        /// The method that is called when the item is added to the inventory.
        /// </summary>
        public virtual void OnAddedToInventory()
        {

        }

        /// <summary>
        /// The method that is called when the item is removed from the inventory.
        /// </summary>
        public virtual void OnRemovedFromInventory()
        {

        }
    }
}
