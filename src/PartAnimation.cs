/*
 * Drives one body part's Animation from the player's InputController and from coroutines that swap
 * the part in or out. Awake finds the player's InputController and sets the speeds of the clip
 * states. Update then picks a clip each frame from _characterState, and in Normal it chooses jump,
 * idle or run from grounded() and planar velocity. Retract and Equip hold their state for the
 * clip's playing time and then return to Normal, while Attack and Normal change state only when
 * neither of those is running.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animation))]
public class PartAnimation : MonoBehaviour {

	public AnimationClip	idleAnimation;
	public AnimationClip	runAnimation;
	public AnimationClip	jumpPoseAnimation;
	public AnimationClip	retractAnimation;
	public AnimationClip	attackAnimation;
	/// <summary>
	/// When true, Awake starts Retract, so the part begins in its retracted pose.
	/// </summary>
	public bool				switchable = false;
	
	private Animation		_animation;
	/// <summary>
	/// Starts as Normal, the enum's zero value, until a coroutine or Attack changes it.
	/// </summary>
	private CharacterState	_characterState;
	
	private InputController	motor;

	public float		idleAnimationSpeed = 1.0f;
	public float		runMaxAnimationSpeed = 1.0f;
	public float		jumpAnimationSpeed = 1.0f;
	public float		retractAnimationSpeed = 1.0f;
	public float		attackAnimationSpeed = 1.0f;
	
	void Awake () {
		motor = GameObject.FindWithTag("Player").GetComponent<InputController>();
		
		_animation = GetComponent<Animation>();
		if(!_animation) {
			Debug.Log("The character you would like to control doesn't have animations. Moving them might look weird.");
		}
		if(!retractAnimation) {
			Debug.Log (gameObject.name + " does not have a retract animation. Things WILL break!");
		}
		
		// Speeds are set on the animation states once; run speed is set every frame in Update
		// instead.
		_animation[idleAnimation.name].speed = idleAnimationSpeed;
		if(jumpPoseAnimation) {
			_animation[jumpPoseAnimation.name].speed = jumpAnimationSpeed;
		}
		_animation[attackAnimation.name].speed = attackAnimationSpeed;
		_animation[retractAnimation.name].speed = retractAnimationSpeed;
		
		if(switchable) {
			StartCoroutine(Retract());
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Screen.lockCursor && _animation) {
			switch(_characterState) 
			{
			case CharacterState.Retract:
				_animation.CrossFade(retractAnimation.name,.1f);
				break;
			case CharacterState.Equip:
				// The reversed retract clip starts at once, with no crossfade, from the time Equip
				// set.
				_animation.Play(retractAnimation.name);
				break;
			case CharacterState.Attacking:
				_animation.CrossFade(attackAnimation.name,.1f);
				break;
			case CharacterState.Normal:
				if(jumpPoseAnimation && !motor.grounded()) 
				{
					_animation.CrossFade(jumpPoseAnimation.name);
				} 
				else if(ProjectOntoPlane(motor.velocity(),motor.transform.up).sqrMagnitude < 0.1f) {
					_animation.CrossFade(idleAnimation.name);				
				} 
				else 
				{
					// Run playback speed follows actual speed, capped at runMaxAnimationSpeed.
					_animation[runAnimation.name].speed = Mathf.Clamp(motor.velocity().magnitude,0.0f,runMaxAnimationSpeed);		
					_animation.CrossFade(runAnimation.name);
				}
				break;
			}
		}
	}
	
	public IEnumerator Retract() {
		_animation[retractAnimation.name].speed = retractAnimationSpeed;
		_animation[retractAnimation.name].time = 0;
		
		_characterState = CharacterState.Retract;
		// Waits the real playing time, e.g. a 1 s clip at speed 2 takes 0.5 s.
		yield return new WaitForSeconds(retractAnimation.length/retractAnimationSpeed);
		_characterState = CharacterState.Normal;
	}
	
	public IEnumerator Equip() {
		// Equip plays the retract clip backwards from its end.
		_animation[retractAnimation.name].speed = -retractAnimationSpeed;
		_animation[retractAnimation.name].time = _animation[retractAnimation.name].length;
		
		_characterState = CharacterState.Equip;
		// The wait uses the positive speed, so Equip takes exactly as long as Retract, e.g. 0.5 s
		// for a 1 s clip at speed 2.
		yield return new WaitForSeconds(retractAnimation.length/retractAnimationSpeed);
		_characterState = CharacterState.Normal;
	}
	
	public void Attack() {
		// Attack and Normal are ignored while retract or equip is playing so those transitions
		// finish first.
		if(_characterState != CharacterState.Equip && _characterState != CharacterState.Retract) {
			_characterState = CharacterState.Attacking;
		}
	}
	
	public void Normal() {
		if(_characterState != CharacterState.Equip && _characterState != CharacterState.Retract) {
			_characterState = CharacterState.Normal;
		}
	}
	
	
	private Vector3 ProjectOntoPlane(Vector3 v, Vector3 normal) {
		return v - Vector3.Project(v,normal);
	}
	
	/// <summary>
	/// Normal is 0, which makes it the default state of a new component.
	/// </summary>
	private enum CharacterState {
		Normal 		= 0,
		Attacking	= 1,
		Retract		= 2,
		Equip		= 3,
	}
}
