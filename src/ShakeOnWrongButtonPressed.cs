/*
 * Relays each WrongButtonPressedEvent as a ShakeScreenEvent carrying the configured intensity,
 * time and lerpShake, only while this component is enabled.
 */
using SimonSays;
using UnityEngine;
using Utils;

public class ShakeOnWrongButtonPressed : MonoBehaviour
{
    [SerializeField]
    private float intensity;

    [SerializeField]
    private float time;

    [SerializeField]
    private bool lerpShake;

    private void OnEnable()
    {
        GlobalEvents.AddListener<WrongButtonPressedEvent>(OnWrongButtonPressed);
    }

    private void OnDisable()
    {
        GlobalEvents.RemoveListener<WrongButtonPressedEvent>(OnWrongButtonPressed);
    }

    private void OnWrongButtonPressed(WrongButtonPressedEvent evt)
    {
        GlobalEvents.Invoke(new ShakeScreenEvent(intensity, time, lerpShake));
    }
}
