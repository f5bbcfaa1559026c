/*
 * Destroys the configured object when an OnNodeInstantiated global event arrives, listening only
 * while this component is enabled.
 */
using SimonSays;
using UnityEngine;
using Utils;

public class DestroyOnNodeInstantiated : MonoBehaviour
{
    [SerializeField]
    private GameObject objectToDestroy;

    private void OnEnable()
    {
        GlobalEvents.AddListener<OnNodeInstantiated>(OnNodeInstantiatedHandler);
    }
    private void OnDisable()
    {
        GlobalEvents.RemoveListener<OnNodeInstantiated>(OnNodeInstantiatedHandler);
    }

    private void OnNodeInstantiatedHandler(OnNodeInstantiated obj)
    {
        Destroy(objectToDestroy);
    }
}
