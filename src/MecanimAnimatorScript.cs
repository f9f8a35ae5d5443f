/*
 * Maps enemy events onto Animator bool parameters, and each frame sets the playback speed and
 * reacts when the Dead or Damage state starts to leave.
 */
using UnityEngine;

public class MecanimAnimatorScript : MonoBehaviour {
	
	private EnemyScript enemy;
	
	
	//hash codes for animator states for performance
	static int deathState = Animator.StringToHash("Base Layer.Dead");
	static int damageState = Animator.StringToHash("Base Layer.Damage");
	static int runState = Animator.StringToHash("Base Layer.Run");
	private AnimatorStateInfo currentBaseState;
	
	
	private bool stopAnimation;
	public bool isMoving=true;

    private Animator anim;
		
	void Awake(){
		enemy=GetComponent<EnemyScript>();
        anim = GetComponent<Animator>();
	}
	
	// Use this for initialization
	void Start (){
	
		
	
	}
	
	// Update is called once per frame
	void Update (){
		
		// Speed is 0 while stopped, the enemy's movement speed while in Run and not transitioning,
		// and 1 otherwise.
		currentBaseState=anim.GetCurrentAnimatorStateInfo(0);
		
		if(stopAnimation==true)
            anim.speed=0;
		
		else if(currentBaseState.nameHash==runState && !anim.IsInTransition(0)==true){
            anim.speed = enemy.mecanimAnimationMovementSpeed;
		}
		else
            anim.speed=1;
		
		
		// A transition out of Dead ends the enemy through DestroyAsWin; leaving Damage restores
		// movement and clears IsHit.
		if(currentBaseState.nameHash==deathState && anim.IsInTransition(0)==true){
			enemy.DestroyAsWin();
		}if(currentBaseState.nameHash==damageState && anim.IsInTransition(0)==true){
			isMoving=true;
            anim.SetBool("IsHit", false);
		}
		
	
	}
	
	public void Attack(){
        anim.SetBool("AtDoor", true);
	}
	
	public void Damage(){
        anim.SetBool("IsHit", true);
		isMoving=false;
	}
	
	/// <summary>
	/// Play comes first because a speed of 0 would hold the death animation still.
	/// </summary>
	public void Die(){
		Play();
        anim.SetBool("IsKilled", true);
	}
	
	public void Stop(){
		stopAnimation=true;
		
	}
	
	public void Play(){
		stopAnimation=false;
	}
	
	public bool IsPlaying(){
		return !stopAnimation;
	}
	
	
	
	
}
