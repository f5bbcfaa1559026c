/*
 * At Start, or when SetObject assigns a watched object, applies the configured Euler angles, but
 * only if that object's local scale exactly equals scaleToListenTo.
 */
using UnityEngine;

public class RotateOnScale : MonoBehaviour
{
	[SerializeField]
	GameObject objectToListenTo;

	[SerializeField]
	Vector3 scaleToListenTo;

	[SerializeField]
	Vector3 eulerAngles;

	public void SetObject(GameObject obj)
	{
		objectToListenTo = obj;
		CheckRotate();
	}

	private void Start()
	{
		CheckRotate();
	}

	void CheckRotate()
	{
		if(objectToListenTo != null)
		{
			if(objectToListenTo.transform.localScale == scaleToListenTo)
			{
				transform.eulerAngles = eulerAngles;
			}
		}
	}
}
