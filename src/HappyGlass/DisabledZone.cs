/*
 * Makes a zone translucent and non-blocking: it is pushed 0.1 further along z, drawn at half
 * alpha, and given a 0.64 by 0.64 trigger box that detects overlaps without colliding.
 */
using UnityEngine;
namespace HappyGlass
{
 public class DisabledZone : Item
 {
  private SpriteRenderer spriteRenderer;
  private BoxCollider2D boxCollider;
  private void Start()
  {
   transform.localPosition += Vector3.forward * 0.1f;
   spriteRenderer = GetComponent<SpriteRenderer>();
   spriteRenderer.color = new Color(1f, 1f, 1f, 0.5f);
   boxCollider = GetComponent<BoxCollider2D>();
   boxCollider.size = new Vector2(0.64f, 0.64f);
   boxCollider.isTrigger = true;
  }
 }
}
