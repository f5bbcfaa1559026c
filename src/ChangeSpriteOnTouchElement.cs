/*
 * Holds a collision area and a target sprite; ChangeSprite, called by ChangeSpriteOnTouch on
 * overlap, swaps the renderer's sprite and notifies onSpriteChanged listeners.
 */
using UnityEngine;

public class ChangeSpriteOnTouchElement : MonoBehaviour {

      [SerializeField] private Collider2D collisionArea;
      public Collider2D CollisionArea
      {
            get { return collisionArea; }
      }

      [SerializeField] private SpriteRenderer spriteRenderer;
      [SerializeField] private Sprite spriteToChangeTo;

      public delegate void OnSpriteChanged(ChangeSpriteOnTouchElement element);
      public event OnSpriteChanged onSpriteChanged;

      /// <summary>
      /// Unity calls Reset in the editor when the component is added or reset, filling both
      /// references from this GameObject.
      /// </summary>
      private void Reset()
      {
            collisionArea = GetComponent<Collider2D>();
            spriteRenderer = GetComponent<SpriteRenderer>();
      }

      public void ChangeSprite()
      {
            spriteRenderer.sprite = spriteToChangeTo;
            if (onSpriteChanged != null)
            {
                  onSpriteChanged(this);
            }
      }
}
