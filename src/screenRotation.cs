/*
 * Orbits a follow camera around the player by yaw only, driven by the touch horizontal axis, and
 * eases its pivot and camera offsets toward their set values each frame. Awake caches the starting
 * distance to the player, which the raycast helpers use as their ray length when testing whether a
 * camera position can see the player.
 */
using UnityEngine;
using CnControls;
public class screenRotation : MonoBehaviour
{

		public Vector3 pivotOffset = new Vector3 (0.0f, 1.0f, 0.0f);
		public Vector3 camOffset = new Vector3 (0.0f, 0.7F, -3.0f);
		public float smooth = 10f;  
		 
		public Vector3 aimPivotOffset = new Vector3 (0.0f, 1.7f, -0.3f);
		public Vector3 aimCamOffset = new Vector3 (0.8f, 0f, -1f);
		public float horizontalAimingSpeed = 40f;
		public float verticalAimingSpeed = 40f;
		public float maxVerticalAngle = 30f;
		public float flyMaxVerticalAngle = 60f;
		public float minVerticalAngle = -60f;

		public Transform player;

		public float angleH = 0;
		public float angleV = 0;

		public float mouseSensitivity = 0.3f;
		 
		 
		Transform cam;
		Vector3 relCameraPos;
		float relCameraPosMag;
		Vector3 smoothPivotOffset;  
		Vector3 smoothCamOffset;  
		Vector3 targetPivotOffset;  
		Vector3 targetCamOffset;
		public float horizontalMovementValue;
		 
		float defaultFOV;  
		float targetFOV;
		public float sprintFOV = 100.0f;

		void Awake ()
		{
				cam = transform;
				// Taken from the scene placement and reduced by 0.5, so the rays below are half a
				// unit shorter than the starting camera distance.
				relCameraPos = transform.position - player.position;
				relCameraPosMag = relCameraPos.magnitude - 0.5f;
		 
				smoothPivotOffset = pivotOffset;
				smoothCamOffset = camOffset;
		}
		 
		void LateUpdate ()
		{
				// JOYSTICK insted of MOUSE 
				horizontalMovementValue = Mathf.Clamp (CnControls.CnInputManager.GetAxis ("Horizontal_Touch"), -1, 1);    
				// Full deflection at speed 40 adds 40 degrees per second, about 0.67 per frame at
				// 60 fps. The angle is negated when the rotation is built.
				angleH += horizontalMovementValue * horizontalAimingSpeed * Time.deltaTime;    
				Quaternion camYRotation = Quaternion.Euler (0, -angleH, 0);
				cam.rotation = camYRotation;

				//set target offset
				targetPivotOffset = pivotOffset;
				// With the default values, the summed offset is (0, 1.7, -3): 1.7 up and 3 back
				// along the camera's rotated forward.
				targetCamOffset = camOffset;
		 
				// Lerp with smooth * deltaTime, for example 10 * 0.0167, covers about a sixth of
				// the remaining gap each frame; at 1 or more it snaps.
				smoothPivotOffset = Vector3.Lerp (smoothPivotOffset, targetPivotOffset, smooth * Time.deltaTime);
				smoothCamOffset = Vector3.Lerp (smoothCamOffset, targetCamOffset, smooth * Time.deltaTime);
				// Behind the player as the camera faces, so it follows the player and orbits it.
				cam.position = player.position + camYRotation * smoothPivotOffset + camYRotation * smoothCamOffset;
				
		}


		bool DoubleViewingPosCheck (Vector3 checkPos)
		{
				// Aims at half the player's capsule height and needs a CapsuleCollider on the
				// player. The position passes only if the rays in both directions are clear.
				float playerFocusHeight = player.GetComponent<CapsuleCollider> ().height * 0.5f;
				return ViewingPosCheck (checkPos, playerFocusHeight) && ReverseViewingPosCheck (checkPos, playerFocusHeight);
		}

		bool ViewingPosCheck (Vector3 checkPos, float deltaPlayerHeight)
		{
				RaycastHit hit;
				// Any non-trigger collider other than the player between the point and the
				// player's focus blocks the view; hitting nothing passes.
				if (Physics.Raycast (checkPos, player.position + Vector3.up * deltaPlayerHeight - checkPos, out hit, relCameraPosMag)) {
						if (hit.transform != player && !hit.transform.GetComponent<Collider> ().isTrigger) {
								return false;
						}
				}
				return true;
		}

		bool ReverseViewingPosCheck (Vector3 checkPos, float deltaPlayerHeight)  
		{  
				RaycastHit hit;

				if (Physics.Raycast (player.position + Vector3.up * deltaPlayerHeight, checkPos - player.position, out hit, relCameraPosMag)) {  
						// Also ignores the camera's own transform, since this ray runs from the
						// player out toward the camera position.
						if (hit.transform != player && hit.transform != transform && !hit.transform.GetComponent<Collider> ().isTrigger) {  
								return false;  
						}  
				}  
				return true;  
		}  

		void OnGUI ()
		{

		}
}
