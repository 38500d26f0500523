/*
 * Per-weapon tuning read by HeroStateMachine during an attack. It sets how the attacker moves
 * (only WALK and LEAP move it there), the waits in seconds around the hit, animator IDs, and walk
 * or jump speeds.
 */
using UnityEngine;

[System.Serializable]
public class WeaponSpecs{

	public enum WeaponAttachment{
		HAND_L,
		HAND_R, 
		DEVICE_L, 
		DEVICE_R,
		CHEST
	}

	public enum WeaponType{
		BOUNCE, // anim0 on both sides
		MELEE, // anim1 side per side		
		INSTANT, // atack animation instantly
		MISSILE,
		DEVICE, 
		MAGIC, 
		RANGE
	}
	public enum MovementMethod{
		NONE, 
		WALK, 
		RUNLEAP,
		LEAP, 
		PROJECTILE, 
		DARKNESS
	}

	public Animator animPreset;
	public GameObject attach_position;
	public WeaponType weapon_type;
	 public MovementMethod move_method;
	 
	 public float anim_attack_Wait_before_attack = 0.5f;
	 public float anim_attack_Damage_timing = 0.5f;
	 public float anim_attack_Wait_after = 1.3f;
	 public float anim_attac_fix = -1f;
	 public int attack_animID = 2;
	 public int attack_painID = 9;

	 // walk
	 public float walk_speed = 1f;

	 // jump
	 public float jump_speed = 3f;
	 /// <summary>
	 /// Scales the vertical push in JumpTowardsTarget, and the return leap uses a negative quarter
	 /// of it.
	 /// </summary>
	 public float jump_height = 1f;


}
