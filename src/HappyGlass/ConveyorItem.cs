/*
 * Moves a belt stripe in its parent Conveyor's direction. When the stripe reaches a trigger on the
 * Edge layer, it spawns a fresh stripe at the opposite edge and destroys itself, so the stripes
 * loop.
 */
using UnityEngine;
namespace HappyGlass
{
 public class ConveyorItem : MonoBehaviour
 {
  public GameObject linePrefab;
  public GameObject leftEdge;
  public GameObject rightEdge;
  private float speed = 0.5f;
  private void Update()
  {
   // Requires a Conveyor on the parent; it is looked up every frame, so a change of direction
   // takes effect at once.
   if (transform.parent.GetComponent<Conveyor>().dir == Conveyor.Direction.Left)
   {
    // Moves 0.5 units per second in local space.
    transform.Translate(Vector2.left * Time.deltaTime * speed, Space.Self);
   }
   else if (transform.parent.GetComponent<Conveyor>().dir == Conveyor.Direction.Right)
   {
    transform.Translate(Vector2.right * Time.deltaTime * speed, Space.Self);
   }
  }
  private void OnTriggerEnter2D(Collider2D collision)
  {
   if (collision.gameObject.layer == LayerMask.NameToLayer("Edge"))
   {
    if (transform.parent.GetComponent<Conveyor>().dir == Conveyor.Direction.Left)
    {
     GameObject line = Object.Instantiate(linePrefab, transform.parent);
     line.transform.position = rightEdge.transform.position;
     line.SetActive(true);
    }
    else if (transform.parent.GetComponent<Conveyor>().dir == Conveyor.Direction.Right)
    {
     GameObject line = Object.Instantiate(linePrefab, transform.parent);
     line.transform.position = leftEdge.transform.position;
     line.SetActive(true);
    }
    Object.Destroy(gameObject);
   }
  }
 }
}
