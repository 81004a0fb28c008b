/*
 * Pushes any rigidbody touching it sideways at a fixed speed in the chosen direction, and disables
 * the edge collider on the side opposite that direction.
 */
using UnityEngine;
namespace HappyGlass
{
 public class Conveyor : MonoBehaviour
 {
  public enum Direction
  {
   Left,
   Right
  }
  public GameObject left;
  public GameObject right;
  public Direction dir;
  public float speed = 2f;
  private void Awake()
  {
   if (dir == Direction.Left)
   {
    right.GetComponent<EdgeCollider2D>().enabled = false;
   }
   else if (dir == Direction.Right)
   {
    left.GetComponent<EdgeCollider2D>().enabled = false;
   }
  }
  private void OnCollisionStay2D(Collision2D collision)
  {
   if (!collision.gameObject.GetComponent<Rigidbody2D>())
   {
    return;
   }
   if (dir == Direction.Right)
   {
    // Velocity is overwritten, not added to, on every contact step, so a body on the belt moves at
    // exactly speed along x with its vertical velocity zeroed.
    collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.right * speed;
   }
   else if (dir == Direction.Left)
   {
    collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;
   }
  }
  private void Update()
  {
  }
 }
}
