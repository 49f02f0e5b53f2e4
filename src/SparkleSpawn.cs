using UnityEngine;

public class SparkleSpawn : MonoBehaviour {

public Rigidbody2D Sparkle;
private Rigidbody2D clone;

    // Called by ManageDragAndDrop.Drop on the placeholder a piece snaps onto.
    public void StarStarParticle () {

      Vector2 size = GetComponent<RectTransform>().sizeDelta;
      // A few sparkles at random spots on the placeholder; SetParent keeps the spot as an offset
      // from it.
      for (int i=0;i<5;i++){
        clone = Instantiate(Sparkle, new Vector3(Random.Range(-size.x/2, size.x/2), Random.Range(-size.y/2, size.y/2), 0), Quaternion.identity);
        clone.transform.SetParent(this.transform, false);
      }
    }
  }
