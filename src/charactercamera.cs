/*
 * Orbits a camera around a character each frame after movement. The right touch joystick turns the
 * orbit angle and raises or lowers the height, and the scroll wheel sets the distance. The camera
 * aims at a point above the character plus a smoothed offset toward the Animator's body position.
 * A raycast from that aim point pulls the camera in front of anything between it and the
 * character, except water-tagged objects.
 */
using UnityEngine;

public class charactercamera : MonoBehaviour
{
	public Transform character;
	public Vector3 lookAtOffset = new Vector3 (0, 1f, 0);

	public float currentDistance = 2f;
	public float height = 2;
	public float mouseSensitivity = 2;
	
	float velocityDistance;
	float targetDistance;
	float heightVelocity;
	float angle;
	
	Vector3 smoothLookAtCenter;
	Vector3 smoothLookAtCenterTarget;
	Vector3 smoothLookAtCenterVelocity;
	
	static float	buffer = 1f;

	void Start ()
	{
		targetDistance = currentDistance;
	}
	
	void LateUpdate ()
	{
		if (character == null) {
			return;
		}
		
		Vector2 rightJoystickPosition = dfTouchJoystick.GetJoystickPosition ("RightJoystick");
		angle = Mathf.DeltaAngle (0, angle);
		
		// Squaring the joystick value while keeping its sign makes small deflections move slowly:
		// an input of 0.5 with sensitivity 2 lowers height by 0.25 × 2 × 0.05 = 0.025 per frame.
		height -= ((rightJoystickPosition.y * rightJoystickPosition.y) * Mathf.Sign (rightJoystickPosition.y)) * mouseSensitivity * 0.05f;
		float		minHeight = -5.0f;
		float 		maxHeight = 12.0f;
		
		// Within buffer of either limit the height eases toward that limit, and the hard clamp
		// below then keeps it between -5 and 12.
		if (height < (minHeight + buffer))
			height = Mathf.SmoothDamp (height, minHeight + buffer, ref heightVelocity, 0.1f);


		
		targetDistance -= Input.GetAxis ("Mouse ScrollWheel") * mouseSensitivity;
		targetDistance = Mathf.Clamp (targetDistance, 3, 10);
		currentDistance = Mathf.SmoothDamp (currentDistance, targetDistance, ref velocityDistance, 0.2f);

		if (height > (maxHeight - buffer))
			height = Mathf.SmoothDamp (height, maxHeight - buffer, ref heightVelocity, 0.1f);
		height = Mathf.Clamp (height, minHeight, maxHeight);

		// Calculate position
		float orbitRadius = Mathf.Max (0.1f, currentDistance - height * 0.2f);
		transform.position = character.position + new Vector3 (orbitRadius * Mathf.Cos (angle * Mathf.Deg2Rad), height, orbitRadius * Mathf.Sin (angle * Mathf.Deg2Rad));
		

		// Set rotation to look at center of characters
		Vector3 lookAtCenter = character.TransformPoint (lookAtOffset);
		smoothLookAtCenterTarget = character.GetComponent<Animator> ().bodyPosition - character.position;
		smoothLookAtCenter = Vector3.SmoothDamp (smoothLookAtCenter, smoothLookAtCenterTarget, ref smoothLookAtCenterVelocity, 0.3f);

		transform.LookAt (lookAtCenter + smoothLookAtCenter);
		
		//------Right Joystick -------->
		angle -= (rightJoystickPosition.x * rightJoystickPosition.x) * Mathf.Sign (rightJoystickPosition.x) * mouseSensitivity;




		
		// Handles Terrains between character and camera
		RaycastHit hit = new RaycastHit ();
		if (Physics.Raycast (lookAtCenter, transform.position - lookAtCenter, out hit, Vector3.Distance (lookAtCenter, transform.position))) {
			if ((hit.transform.tag != "Water" && hit.transform != character)) {
				transform.position = hit.point;
				transform.position += transform.forward * 0.1f;
			}
		}
	}
}
