/*
 * Each frame checks every element's collision area against every listened collider by bounding-box
 * overlap and swaps the element's sprite on a hit.
 */
using UnityEngine;

public class ChangeSpriteOnTouch : MonoBehaviour {

      [SerializeField] ChangeSpriteOnTouchElement[] elements;
      [SerializeField] Collider2D[] collidersToListenTo;

      void Update()
      {
            for (int i = 0; i < elements.Length; i++)
            {
                  for (int j = collidersToListenTo.Length -1; j > -1; j--)
                  {
                        // ChangeSprite runs once per overlapping collider on every frame the
                        // overlap lasts, so its event can fire repeatedly.
                        if (collidersToListenTo[j].bounds.Intersects(elements[i].CollisionArea.bounds))
                        {
                              elements[i].ChangeSprite();
                        }
                  }
            }
      }
}
