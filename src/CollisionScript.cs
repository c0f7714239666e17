/*
 * Marks photos as off stage while they overlap an edge trigger: a collider flagged isLeftCollider
 * sets offStageLeft, any other sets offStageRight, and leaving clears both. SelectedNonVRPhoto
 * reads these flags to pick an offset fix.
 */
using UnityEngine;

public class CollisionScript : MonoBehaviour {

    [SerializeField]
    bool isLeftCollider;

    public void OnTriggerEnter(Collider collider)
    {
        // Objects without PhotoProperties are ignored, and the two flags stay exclusive, so
        // entering one edge clears the other.
        if (collider.gameObject.GetComponent<PhotoProperties>())
        {
            PhotoProperties collidedPhoto = collider.gameObject.GetComponent<PhotoProperties>();

            if (isLeftCollider)
            {
                collidedPhoto.offStageLeft = true;
                collidedPhoto.offStageRight = false;
            }
            else if (isLeftCollider == false)
            {
                collidedPhoto.offStageLeft = false;
                collidedPhoto.offStageRight = true;
            }

        }
    }

        public void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.GetComponent<PhotoProperties>())
        {
            PhotoProperties collidedPhoto = collider.gameObject.GetComponent<PhotoProperties>();

            collidedPhoto.offStageLeft = false;
            collidedPhoto.offStageRight = false;
        }
    }
}
