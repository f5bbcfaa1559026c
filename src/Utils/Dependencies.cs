/*
 * Finds the scene's services: the active instance of a type, or null when there is none.
 */
using UnityEngine;

namespace Utils
{
    public static class Dependencies
    {
        public static T Get<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }
    }
}
