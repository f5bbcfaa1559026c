/*
 * Rotates the object by rotationAxis, as Euler degrees, every physics step while shouldRotate is
 * true. It keeps the first Collider2D found on the object or its children enabled only while
 * rotating.
 */
using UnityEngine;

public class RotateOnAxis : MonoBehaviour {
    [SerializeField]
    public Vector3 rotationAxis; 
    private Collider2D myCollider;

    public bool shouldRotate = true;

	// Use this for initialization
    private void Awake()
    {
        myCollider = GetComponentInChildren<Collider2D>(); 
    }
	
	void FixedUpdate () {
        if (shouldRotate)
        {
            myCollider.enabled = true;
            transform.Rotate(rotationAxis);
        }
        else
        {
            myCollider.enabled = false;
        }
    }
}
