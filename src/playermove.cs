/*
 * Drives the player from a touch joystick and buttons. While not dead, Update runs a fixed chain
 * each frame: read the animator layer states, measure ground distance, turn input into target
 * values, handle crouch, jump, air, water and sword states, smooth every target with SmoothDamp,
 * then write the results to Animator parameters and layer weights. The order matters:
 * GroundDistance must run before Jump and Air, and smoothing must run before SetAnimatorValues.
 * playerkill subtracts damage, spawns raggedMax in the current pose and removes this object.
 */
using UnityEngine;

public class playermove : MonoBehaviour
{

	/// <summary>
	/// Key passed to dfTouchJoystick.GetJoystickPosition; the stick's y drives speed and its x
	/// drives strafe.
	/// </summary>
	public string joystickID = "LeftJoystick";
	public GameObject blood;
  public bool dead;
  public GameObject raggedMax;

	float rotationSmoothTime = .5f;
	string sprintButton = "Fire2"; 
	float speedSmoothTime = .5f;
	float impulseSmoothTime = .1f;
	float runImpulseCrouchMultiplier = .3f;
	float strafeSmoothTime = .5f;
	string crouchButton = "Fire3";
	float crouchSmoothTime = .05f;
	float jumpVelocity = 5f;
	string jumpButton = "Jump";
	float landingJumpCrouchSmoothTime = .1f;
	float minCrouchWeight = .5f;
	float landingCrouchSmoothTime = .5f;
	float airSmoothTime = .1f;
	float waterJumpOutVelocity = 3f;
	float swimSmoothTime = .5f;
	float waterDrag = 5f;
	float swimVerticalSmoothTime = .5f;
	Vector3 danglePositionOffset = new Vector3 (.23f, -.13f, -.05f);
	string swordButton = "Fire1";
	float swordModeTime = 3f;
	float holdAttackTime = 1f;
	/// <summary>
	/// Reduced by playerkill; dead becomes true at 0 or below.
	/// </summary>
	public float health = 500.0f;
	
	
	
	/// <summary>
	/// Returns the flag that Underwater recomputes each frame.
	/// </summary>
	bool IsUnderwater ()
	{
		return underwater;
	}
	
	/// <summary>
	/// Hashes compared with standState.nameHash in Sword to follow the pickup animation into sword
	/// movement.
	/// </summary>
	static int stateSwordMovement = Animator.StringToHash ("Stand.Sword Movement");
	static int statePickUpSword = Animator.StringToHash ("Stand.Pick Up Sword");
	static int stateEdgeClimb = Animator.StringToHash ("Air.Ledge Climb");
	
	/// <summary>
	/// The ground ray starts two character heights up, and GroundDistance subtracts the same offset
	/// to get distance below the origin.
	/// </summary>
	static float gDistanceOffetRelativeToCharHeight = 2f;
	static float landingCrouchGroundDistance = .5f;
	static float landingCrouchVerticalVelocity = -3f;
	static float maxJumpGroundDistance = .1f;
	static float maxJumpVerticalVelocity = .1f;
	/// <summary>
	/// After a jump, lockJump blocks another for 0.1 s while groundDistance is still small.
	/// </summary>
	static float lockJumpTime = .1f;
	static float minAirGroundDistance = .4f;
	static float waterJumpOutDistance = 1f;
	static float waterJumpOutNoDragTime = 1f;
	/// <summary>
	/// Water test point is 0.8 of character height; an upward ray from it hitting water means
	/// submerged.
	/// </summary>
	static float characterWaterLevelRelativeToCharHeight = .8f;
	static float totalClimbTime = 1.8f;
	static Vector3 defaultSwordLocalHandPosition = new Vector3 (-.07f, .04f, .3f);
	static Quaternion defaultSwordLocalHandRotation = Quaternion.Euler (0f, 0f, 180f);
	static float maxSwordPickupDistance = 1f;
	static float maxSwordVerticalDistance = .4f;
	
	Animator animator;
	AnimatorStateInfo standState;
	AnimatorStateInfo crouchState;
	AnimatorStateInfo airState;
	AnimatorStateInfo swimState;
	CapsuleCollider capsuleCollider;
	
	float characterHeight;
	float characterDepth;
	
	Transform leftHand;
	Transform rightHand;
	
	float groundDistanceOffetRayOrigin;
	float groundDistance;
	
	float deltaCameraYAngle;
	float currentRotationInput;
	float targetRotationInput;
	float velocityRotationInput;
	float currentSpeedInput;
	float targetSpeedInput;
	float velocitySpeedInput;
	float currentImpulse;
	float targetImpulse;
	float velocityImpulse;
	float previousSpeedInput;
	float runImpulseCrouch;
	float currentStrafeInput;
	float targetStrafeInput;
	float velocityStrafeInput;
	float currentCrouchWeight;
	float targetCrouchWeight;
	float velocityCrouchWeight;
	float jumpImpulseCrouch;
	float currentLandingCrouch;
	float velocityLandingCrouch;
	bool lockJump;
	float lastJumpTime;
	float currentAirWeight;
	float targetAirWeight;
	float velocityAirWeight;
	
	GameObject[] waterObjects;
	bool underwater;
	float waterSurfaceDistance;
	float lastWaterJumpOutTime;
	float characterWaterLevelHeight;
	float currentSwimWeight;
	float targetSwimWeight;
	float velocitySwimWeight;
	float currentSwimVerticalInput;
	float targetSwimVerticalInput;
	float velocitySwimVerticalInput;
	float isDangling;
	bool dangle;
	Vector3 dangleHandPosition;
	Quaternion dangleBodyRotation;
	Vector3 standPositionAfterClimb;
	float climbStartTime;
	bool climb;
	bool sword;
	bool stance;
	
	bool hasSword;	
	Transform currentSword;
	bool pickingUpSword;
	Vector3 pickupSwordPosition;
	Quaternion pickupSwordRotation;	
	bool swordMode;
	GameObject[] swordObjects;	
	float lastSwordActionTime;
	float lastAttackTime;
	float currentHoldSwordWeight;
	float targetHoldSwordWeight;
	float velocityHoldSwordWeight;
	public Transform relativeCamera;

	/// <summary>
	/// One-shot sword request: the next Sword call consumes it and resets it to false.
	/// </summary>
	public static bool picksword=false ;
	void Start ()
	{
		// "cache" Animator component
		animator = gameObject.GetComponent <Animator> ();	
		
		// "cache" Capsule COllider component
		capsuleCollider = gameObject.GetComponent <CapsuleCollider> ();
		
		// get all GameObject in the scene with water tag
		waterObjects = GameObject.FindGameObjectsWithTag ("Water");
		
		// example on how to get an Animator Bone transform, useful for attach objects like weapons or special affects	
		leftHand = animator.GetBoneTransform (HumanBodyBones.LeftHand);
		// Its children are scanned for a Sword tag, and a picked-up sword is parented here.
		rightHand = animator.GetBoneTransform (HumanBodyBones.RightHand);		
		
		// get character height, this is used to move the raycast origin up relative to the character, useful for distance calcs, movable colliders, etc
		SkinnedMeshRenderer characterMesh = gameObject.GetComponentInChildren <SkinnedMeshRenderer> ();
		Transform characterMeshTrans = characterMesh.transform;
		// Taken from the renderer's bounds. For a height of 1.8, the ground ray starts 3.6 above
		// the origin and the water test point is 1.44.
		characterHeight = characterMesh.bounds.size.y;
		characterDepth = characterMesh.bounds.size.z;

		
		groundDistanceOffetRayOrigin = characterHeight * gDistanceOffetRelativeToCharHeight;
		
		characterWaterLevelHeight = characterHeight * characterWaterLevelRelativeToCharHeight;			
		
		// determine if character has sword in hand
		for (int i=0; i<rightHand.childCount; i++) {
			Transform t = rightHand.GetChild (i);
			
			if (t.tag == "Sword") {
				hasSword = true;
				break;
			}
		}
		
		// get scene sword objects
		
		swordObjects = GameObject.FindGameObjectsWithTag ("Sword");
	}
	
	void Update ()
	{
    // When dead, nothing runs and the animator keeps its last values.
    if (dead==false) {
      PlaybackTime();	
      GroundDistance();		
      BasicMovement();
      Crouch();
      Jump();
      Air();
      Underwater();
      LedgeClimb();
      Sword();
      SmoothDampValues();
      SetAnimatorValues();
    }
	}
	
	void LedgeClimb ()
	{
		
    
    
	}
	
	/// <summary>
	/// Returns where the root must go so the bone lands on target, assuming the bone keeps its
	/// offset. Root (0,0,0), hand (0.3,1,0), target (1,0,1) gives (0.7,-1,1).
	/// </summary>
	Vector3 SetBonePosition (Transform boneTransform, Vector3 target)
	{
		return target - boneTransform.position + transform.position;
	}
	
	void PlaybackTime ()
	{
		// Layer 0 holds stand, 1 crouch, 2 air and 3 swim; their weights are set in
		// SetAnimatorValues.
		standState = animator.GetCurrentAnimatorStateInfo (0);		
		crouchState = animator.GetCurrentAnimatorStateInfo (1);	
		airState = animator.GetCurrentAnimatorStateInfo (2);
		swimState = animator.GetCurrentAnimatorStateInfo (3);
	}
	
	void GroundDistance ()
	{
		// position vector offset relative to character height
		
		// Cast our ray
		Ray characterGroundRay = new Ray (transform.TransformPoint (0, groundDistanceOffetRayOrigin, 0), Vector3.down);
		
		// capture all hits
		RaycastHit[] hits = Physics.RaycastAll (characterGroundRay);		
		
		// default ground distance to float.PositiveInfinity, we will compare all hits.distance with this value later on
		groundDistance = Mathf.Infinity;
		
		// RaycastAll returns hits unordered, so the minimum is kept, skipping triggers and this
		// object's collider. A hit at 3.7 from a 3.6 offset gives 0.1; with no hits the distance
		// stays Infinity.
		foreach (RaycastHit hit in hits) {
			float tempGroundDistance = hit.distance - groundDistanceOffetRayOrigin;
			
			if (!hit.collider.isTrigger && hit.collider != collider && tempGroundDistance < groundDistance) {
				groundDistance = tempGroundDistance;	
			}			
		}
	}
	
	void BasicMovement ()
	{
		Vector2 joystickPosition = dfTouchJoystick.GetJoystickPosition (joystickID);
		
		// rotation
		deltaCameraYAngle = Mathf.DeltaAngle (Quaternion.LookRotation (transform.forward).eulerAngles.y, Quaternion.LookRotation (relativeCamera.forward).eulerAngles.y);
		// A 45° gap to the camera gives 1 and 90° gives 2; nothing clamps it.
		targetRotationInput = deltaCameraYAngle / 45f;
		
		// speed
		targetSpeedInput = joystickPosition.y;
		// Sprint doubles both stick axes, so inputs range from −2 to 2.
		if (Input.GetButton (sprintButton))
			targetSpeedInput *= 2;
		
		// strafe
		targetStrafeInput = joystickPosition.x;
		if (Input.GetButton (sprintButton))
			targetStrafeInput *= 2;
	}
	
	void Crouch ()
	{
		// detect crouch key and toggle crouch target weight
		if (Input.GetButtonDown (crouchButton)) {
			
			// Toggles crouch on each press, but sword mode forces it back to 0 every frame.
			if (targetCrouchWeight == 1)
				targetCrouchWeight = 0;
			else
				targetCrouchWeight = 1;
		}
		
		if (swordMode)
			targetCrouchWeight = 0;
	}
	
	void Jump ()
	{
		
		
		// jump	 and dangle crouch
		jumpImpulseCrouch = 0;
		
		bool canJump = false;		
		
		// Holding jump on the ground adds a crouch impulse; once smoothed crouch passes 0.5 while
		// held, the jump fires. Releasing jump on the ground also fires it.
		if (Input.GetButton (jumpButton) && groundDistance < maxJumpGroundDistance) {
			
			if (rigidbody.velocity.y < maxJumpVerticalVelocity) {
				
				if (currentCrouchWeight > minCrouchWeight)
					canJump = true;
					
				else
					jumpImpulseCrouch = 1f;
			}
		}	
		
		if (Input.GetButtonUp (jumpButton) && groundDistance < maxJumpGroundDistance) {
			
			if (rigidbody.velocity.y < maxJumpVerticalVelocity)
				canJump = true;
		
		}
		
		if (dangle) {
			canJump = false;
		}
	
		if (canJump && !lockJump) {

      // Only the y velocity is replaced, so horizontal momentum carries into the jump.
      rigidbody.velocity = new Vector3 (rigidbody.velocity.x, jumpVelocity, rigidbody.velocity.z);
      lockJump = true;
      lastJumpTime = Time.time;	
		}
		
		if (Time.time > lastJumpTime + lockJumpTime)
			lockJump = false;	
		
		// landing impulse
		if (groundDistance < landingCrouchGroundDistance && rigidbody.velocity.y < landingCrouchVerticalVelocity) {
			currentLandingCrouch = 1f;
			currentCrouchWeight = 1f;
		} else
			currentLandingCrouch = Mathf.SmoothDamp (currentLandingCrouch, 0, ref velocityLandingCrouch, landingCrouchSmoothTime);			
		
	}
	
	void Air ()
	{
		// More than 0.4 above ground counts as airborne.
		if (groundDistance > minAirGroundDistance)
			targetAirWeight = 1f;
		else
			targetAirWeight = 0f;
	}
	
	void Underwater ()
	{
		Ray characterUnderwaterDetectionRay = new Ray (transform.TransformPoint (0, characterWaterLevelHeight, 0), Vector3.up);
		underwater = false;
		
		foreach (GameObject w in waterObjects) {
			
			// Only water whose collider bounds contain the player's x and z is raycast. A hit
			// gives the distance from the test point up to the surface.
			if (transform.position.x < w.collider.bounds.max.x && transform.position.x > w.collider.bounds.min.x) {
				
				if (transform.position.z < w.collider.bounds.max.z && transform.position.z > w.collider.bounds.min.z) {
					
					RaycastHit wHit;
					
					if (w.collider.Raycast (characterUnderwaterDetectionRay, out wHit, Mathf.Infinity)) {
						underwater = true;
						waterSurfaceDistance = wHit.distance;	
						
					}
				}	
			}
		}
		
		if (underwater) {			
			// For 1 s after a water jump-out, the swim target is not raised back to 1.
			if (Time.time > lastWaterJumpOutTime + waterJumpOutNoDragTime)
				targetSwimWeight = 1;
			
			rigidbody.drag = waterDrag;
			rigidbody.useGravity = false;
			
		} else {
			
			targetSwimWeight = 0;
			rigidbody.drag = 0;
			rigidbody.useGravity = true;
		}
		
		// Jump gives +1, crouch gives −1, and both held together give 0.
		targetSwimVerticalInput = 0;
		
		// for limiting jump in water
		if (Input.GetButton (jumpButton))
			targetSwimVerticalInput++;
		
		if (Input.GetButton (crouchButton))
			targetSwimVerticalInput--;
		
		// Within 1 unit of the surface, holding jump removes drag and launches upward at 3
		// units/s.
		if (underwater && waterSurfaceDistance < waterJumpOutDistance && Input.GetButton (jumpButton)) {
			rigidbody.drag = 0;
			rigidbody.velocity = new Vector3 (rigidbody.velocity.x, waterJumpOutVelocity, rigidbody.velocity.z);
			lastWaterJumpOutTime = Time.time;
		}		
	}
	
	public void Sword ()
	{
		
		
	// With a sword, the first request enters sword mode and a request during that mode attacks.
	// Without one, it picks up any scene sword within 1 unit overall and 0.4 vertically.
	if (picksword) {
			picksword=false;
			if (hasSword) {
				
				if (swordMode) {
					sword = true;	
					lastSwordActionTime = Time.time;
					lastAttackTime = Time.time;
				} else {
					stance = true;	
					swordMode = true;
					lastSwordActionTime = Time.time;
				}
				
			} else {
				
				foreach (GameObject sObj in swordObjects) {
					
					float swordDistance = Vector3.Distance (sObj.transform.position, transform.position);
					
					if (swordDistance < maxSwordPickupDistance) {
						
						float swordVerticalDistance = Mathf.Abs (sObj.transform.position.y - transform.position.y);
						
						if (swordVerticalDistance < maxSwordVerticalDistance) {
							
							sword = true;
							pickingUpSword = true;
							currentSword = sObj.transform;										
							// The sword's rigidbody is removed so physics no longer moves it once
							// it is carried.
							Destroy (currentSword.rigidbody);						
							
							stance = true;
							
							Ray pickupRay = new Ray (new Vector3 (sObj.transform.position.x, transform.position.y + 1, sObj.transform.position.z), Vector3.down);
							
							RaycastHit[] pickupHits = Physics.RaycastAll (pickupRay);
							
							// pickupSwordPosition ends as the point of the last hit in the
							// returned array.
							foreach (RaycastHit pickupHit in pickupHits) {
								pickupSwordPosition = pickupHit.point;
							}
						}
					}					
				}
				
			}
			
		} else
			sword = false;
		
		
		// after picking up sword (animation used before parenting), parent sword
		if (pickingUpSword) {
			
			// The remainder after % 1 is progress within the current loop. For the first 30% the
			// body moves so the hand reaches the sword; after that the sword is parented and eased
			// into the hand pose.
			float standTime = standState.normalizedTime % 1;
			
			if (standState.nameHash == statePickUpSword) {
				
				if (standTime < 0.3f) {
					// Lerp with deltaTime*5 moves about 8% of the gap per frame at 60 fps.
					transform.position = Vector3.Lerp (transform.position, SetBonePosition (rightHand, pickupSwordPosition), Time.deltaTime * 5);
				} else {
					currentSword.parent = rightHand;
					currentSword.localPosition = Vector3.Lerp (currentSword.localPosition, defaultSwordLocalHandPosition, Time.deltaTime * 5);
					currentSword.localRotation = Quaternion.Lerp (currentSword.localRotation, defaultSwordLocalHandRotation, Time.deltaTime * 5);
				}
			}
			
			// Reaching the sword movement state ends the pickup and enters sword mode.
			if (standState.nameHash == stateSwordMovement) {
				pickingUpSword = false;				
				swordMode = true;							
				hasSword = true;	
				stance = true;
				
				lastSwordActionTime = Time.time;
				
			}
		}
		
		// hold sword weight only when has sword and no stance
		
		if (hasSword) {
			
			if (swordMode) {
				
				targetHoldSwordWeight = 0;
				
				// Turns toward the camera by a fraction each frame: a 90° gap with a 0.02 s frame
				// gives 1.8°.
				transform.Rotate (0, deltaCameraYAngle * Time.deltaTime, 0);
				
				// Sword mode lasts 3 s after the last action, and each request extends it.
				if (Time.time > lastSwordActionTime + swordModeTime) {
					swordMode = false;
					stance = false;	
				}
				
				// Keeps Sword true for 1 s after an attack so the animator and oswordpick see it.
				if (Time.time < lastAttackTime + holdAttackTime)
					sword = true;
				
			} else
				targetHoldSwordWeight = 0.6f;
			
		} else {
			targetHoldSwordWeight = 0;
			stance = false;
		}
		
		if(dangle) {
			targetHoldSwordWeight = 0;	
		}
	}
	
	
	void SmoothDampValues ()
	{	
		currentRotationInput = Mathf.SmoothDamp (currentRotationInput, targetRotationInput, ref velocityRotationInput, rotationSmoothTime);
		currentSpeedInput = Mathf.SmoothDamp (currentSpeedInput, targetSpeedInput, ref velocitySpeedInput, speedSmoothTime);
		currentStrafeInput = Mathf.SmoothDamp (currentStrafeInput, targetStrafeInput, ref velocityStrafeInput, strafeSmoothTime);
		// Crouch, jump, landing and run impulses are summed and clamped to 0–1 before smoothing.
		currentCrouchWeight = Mathf.SmoothDamp (currentCrouchWeight, Mathf.Clamp01 (targetCrouchWeight + jumpImpulseCrouch + currentLandingCrouch + runImpulseCrouch), ref velocityCrouchWeight, crouchSmoothTime);		
		currentAirWeight = Mathf.SmoothDamp (currentAirWeight, targetAirWeight, ref velocityAirWeight, airSmoothTime);		
		currentSwimWeight = Mathf.SmoothDamp (currentSwimWeight, targetSwimWeight, ref velocitySwimWeight, swimSmoothTime);
		currentSwimVerticalInput = Mathf.SmoothDamp (currentSwimVerticalInput, targetSwimVerticalInput, ref velocitySwimVerticalInput, swimVerticalSmoothTime);
		currentHoldSwordWeight = Mathf.SmoothDamp (currentHoldSwordWeight, targetHoldSwordWeight, ref velocityHoldSwordWeight, .2f);
		// Layer 4 is set here rather than in SetAnimatorValues.
		animator.SetLayerWeight (4, currentHoldSwordWeight);
	}
	
	void SetAnimatorValues ()
	{
		animator.SetFloat ("Rotation Input", currentRotationInput);
		animator.SetFloat ("Speed Input", currentSpeedInput);
		animator.SetFloat ("Strafe Input", currentStrafeInput);	
		animator.SetFloat ("Swim Vertical Input", currentSwimVerticalInput);		
		
		animator.SetBool ("Sword", sword);
		animator.SetBool ("Stance", stance);
		animator.SetBool ("Dangle", dangle);
		
		animator.SetLayerWeight (1, currentCrouchWeight);
		animator.SetLayerWeight (2, currentAirWeight);
		animator.SetLayerWeight (3, currentSwimWeight);
		
		animator.SetFloat ("Vertical Velocity", rigidbody.velocity.y);
		
	}
	/// <summary>
	/// Health and dead change only on lethal damage, but the teardown below runs on every call.
	/// </summary>
	public void playerkill(int damage)
	{
		health -= damage;
		Debug.Log ("health =" );
		// dead is set once health is 0 or less; the teardown below runs on every call
		// regardless.
		if (health <= 0) {
			dead=true;
			Debug.Log ("dead =" );

		}
		Destroy(gameObject.GetComponent<BoxCollider>());
    Destroy(gameObject, .2f);
    

    // The spawned copy takes this character's pose before this object is deactivated.
    GameObject newObject = Instantiate(raggedMax, transform.position, transform.rotation) as GameObject;
    CopyTransformsRecurse(transform, newObject);
    Destroy(gameObject, .1f);
    gameObject.SetActive(false);
    Destroy(gameObject, .2f); 
	
				
	}
	
	/// <summary>
	/// Walks dst's children and copies from the same-named direct child of src; children with no
	/// match keep their prefab pose.
	/// </summary>
	public void CopyTransformsRecurse(Transform src, GameObject dst)
	{
   dst.transform.position = src.position;
    dst.transform.rotation = src.rotation;
    
    foreach(Transform child in dst.transform)
    {
        var curSrc = src.Find(child.name);
        if (curSrc)
			CopyTransformsRecurse(curSrc, child.gameObject);
		
    }
		
	}
}
