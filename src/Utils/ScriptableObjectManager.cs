/*
 * Base of a settings asset that is found through its type: Instance is the asset loaded from
 * Resources under the type's name, loaded on first use and kept.
 */
using UnityEngine;

namespace Utils
{
    public class ScriptableObjectManager<T> : ScriptableObject where T : ScriptableObject
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load<T>(typeof(T).Name);
                }
                return instance;
            }
        }
    }
}
