/*
 * Component with a private shakeIntensity field and Update and Shake methods that do no work.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShakeEffect : MonoBehaviour
{
    private float shakeIntensity;
    void Update()
    {
        
    }
    private void Shake()
    {

    }

}
