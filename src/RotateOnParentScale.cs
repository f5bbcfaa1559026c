using UnityEngine;

public class RotateOnParentScale : MonoBehaviour
{
    [SerializeField]
    private Vector3 parentScale;

    [SerializeField]
    private Vector3 eulerAngles;

    // Start is called before the first frame update
    void Start()
    {
        if(this.transform.parent.localScale == parentScale)
        {
            this.transform.eulerAngles = eulerAngles;
        }
    }
}
