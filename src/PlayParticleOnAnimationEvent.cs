/*
 * Plays a particle system after a per-entry delay when a global animation event with a matching
 * name arrives; only the first matching entry in data is used.
 */
using UnityEngine;
using Utils;

public class PlayParticleOnAnimationEvent : MonoBehaviour
{
    [SerializeField] private Data[] data;

    /// <summary>
    /// Holds the entry for the pending Invoke. A later match before the delay runs replaces it, so
    /// every pending invoke then plays that later entry.
    /// </summary>
    private Data currentData;

    [System.Serializable]
    private struct Data
    {
        public string name;
        public ParticleSystem system;
        public bool hasChildren;

        public float delay;
    }

    // ----- Unity Messages ----- //
    protected void OnEnable()
    {
        GlobalEvents.AddListener<Utils.AnimationEvent>(OnAnimationEvent);
    }

    protected void OnDisable()
    {
        GlobalEvents.RemoveListener<Utils.AnimationEvent>(OnAnimationEvent);
    }

    // ----- Eventhandlers ----- //
    private void OnAnimationEvent(Utils.AnimationEvent evt)
    {
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].name.Equals(evt.Name))
            {
                currentData = data[i];

                Invoke("PlayParticleSystem", data[i].delay);
                break;
            }
        }
    }

    // ----- Private Methods ----- //
    private void PlayParticleSystem ()
    {
        currentData.system.Play(currentData.hasChildren);
    }
}
