/*
 * Keeps its GameObject hidden for the first `times` activations, counting them in PlayerPrefs.
 * Once the count equals times, the object stays active and this component disables itself.
 */
using UnityEngine;

public class EnableAfterTimesActive : MonoBehaviour
{
    [SerializeField]
    private int times;

    private void OnEnable()
    {
        // GetInt returns 0 for a missing key, so with times 2 the object hides twice and stays on
        // the third activation.
        int counter = PlayerPrefs.GetInt(this.gameObject.name + "-enable");
        if(counter != times)
        {
            PlayerPrefs.SetInt(this.gameObject.name + "-enable", counter + 1);

            this.gameObject.SetActive(false);
        }
        else
        {
            this.enabled = false;
        }
    }
}
