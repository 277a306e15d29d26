/*
 * Makes a visible wheel follow its WheelCollider each frame: it places the wheel on the ground
 * under the collider, or hangs it at full suspension travel when nothing is hit. It turns the
 * wheel by the collider's steer angle and spins it by the collider's rpm.
 */
using UnityEngine;

public class wheelbang : MonoBehaviour
{
     private float rotationValue;
     public WheelCollider CorrespondingCollider;
     // Use this for initialization
     void Start ()
     {
   
     }
   
     // Update is called once per frame
     void Update ()
     {
       RaycastHit hit;
       Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
    
       // The ray length is suspension travel plus radius, the furthest point a tyre could touch
       // the ground.
       if ( Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit,CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius ) )
       {
           // Lifting the hit point by one radius puts the wheel's centre where the tyre rests on
           // the ground.
           transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
       }
       else
       {
           transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
       }
       transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler( rotationValue, CorrespondingCollider.steerAngle, 0 );
       // rpm × 360° / 60 s gives 6 degrees per second for each rpm.
       rotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
     }
}
