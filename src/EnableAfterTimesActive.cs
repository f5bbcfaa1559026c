using UnityEngine;

public class EnableAfterTimesActive : MonoBehaviour
{
    [SerializeField]
    private int times;

    private void OnEnable()
    {
        int counter = PlayerPrefs.GetInt(this.gameObject.name + "-enable");
        if(counter != times)
        {
            int x = counter + 1;
            PlayerPrefs.SetInt(this.gameObject.name + "-enable", x);

            this.gameObject.SetActive(false);
        }
        else
        {
            this.enabled = false;
        }
    }
}
