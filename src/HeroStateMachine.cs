/*
 * Runs one fighter's turn cycle in an active-time battle, for player and enemy sides alike. Update
 * dispatches on currentState: PROCESS fills a cooldown gauge, AI_CHOOSE builds a TurnHandler with
 * a random opponent and attack and hands it to the battle manager, and ACTION starts
 * TimeForAction. TimeForAction plays whatever action sits first in BSM.PerformList as an item,
 * magic, melee or device sequence, with BSM.CanProgress false so every gauge is frozen. ZeroState
 * then drops the played entry, returns the manager to WAIT and restarts the gauge. Damage goes to
 * the target's own HeroStateMachine, which removes a fallen fighter from the battle lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroStateMachine : MonoBehaviour {

	// my hero order is here
	public BaseHero hero;
	
	/// <summary>
	/// WAIT, SELECT and DOWN do nothing per frame and wait for the state to be changed from
	/// elsewhere. WON reapplies the victory animation ID every frame.
	/// </summary>
	public enum TurnState
	{
		PROCESS,
		ADDTOLIST, 
		AI_CHOOSE, 
		WAIT,
		SELECT, 
		ACTION, 
		DOWN,
		WON
	}
	public bool isPlayer;

	private BattleStateMachine BSM;
	public HeroStateMachine THSM;
	private Animator GAM;
	/// <summary>
	/// Animator of the opponent picked in Choose_Action_AI. DoDamage and the hit resets drive its
	/// pain and idle IDs.
	/// </summary>
	private Animator TGAM;  
	private int showing_or_not;

	public Camera myCam;
	public CameraDirector orderCamera;
	private GameObject presetdust;

	public TurnState currentState;
	public float cur_cooldown = 0f; 
	public float max_cooldown = 10f;
	public Image ProgressBar;
	/// <summary>
	/// Captured in Start. Melee attackers that walk or leap jump back here after striking.
	/// </summary>
	private Vector3 start_position;
	private float animSpeed=10f;
	/// <summary>
	/// Overwritten by ChargeSpell, ChargeCan and ChargeDevice before each flight.
	/// </summary>
	private float projSpeed=10f;
	private bool ActionStarted = false;
	public GameObject TargetToAttack;

	public GameObject devPartner;
	
	public GameObject mainHand;
	public GameObject t_head;
	public GameObject t_body;
	public GameObject the_weapon;
	private Vector3 device_position;

	private Quaternion theAngle;
	private float heightAtt;
	/// <summary>
	/// Set to plus or minus 2 depending on which side of the attacker the target stands. It scales
	/// the x offsets of the melee stop point and of aimed positions.
	/// </summary>
	private float koeff_enemy = 10f;
	public WeaponSpecs weapon;


	private GameObject effectsDMG;
	private GameObject effectsCAST;
	private GameObject effectsPROJ;
	private GameObject effectsDUST;

	private Vector3 targetPosition;


	public GameObject theCan;

	void Start()
	{
		currentState = TurnState.PROCESS;
		BSM = GameObject.Find ("BattleManager").GetComponent<BattleStateMachine>();
		start_position = transform.position;
		GAM = GetComponent<Animator>();
		presetdust = BSM.battle_stage.GetComponent<BattleStageSet>().dustEffect;
		orderCamera = BSM.camera4u.GetComponent<CameraDirector> ();
	}


	void Update () 
	{
		switch (currentState){
			case(TurnState.PROCESS):
				UpgradeProgressBar();
				break; 

			case(TurnState.ADDTOLIST):
				// Switching straight to WAIT adds the fighter only once.
				BSM.HeroesToManage.Add(this.gameObject);
				currentState = TurnState.WAIT;
				break; 

			case(TurnState.AI_CHOOSE):
				Choose_Action_AI ();
				currentState = TurnState.WAIT;
				
				break; 

			case (TurnState.WAIT):
				
				break;

			case (TurnState.SELECT):
				
				break;

			case (TurnState.ACTION):
				// ACTION persists until ZeroState, so a coroutine starts every frame. All but the
				// first return at once because of ActionStarted.
				StartCoroutine(TimeForAction());
				break;

			case (TurnState.DOWN):
				
				break;

			case (TurnState.WON):
				GAM.SetInteger("AnimID",777);
				break;

		}
	}


	/// <summary>
	/// Once no opponents remain, a fighter switches to WON and its bar stops. The bar grows by
	/// SPD/2 per second, so SPD 4 with max_cooldown 10 fills in 5 s. It is reset only in ZeroState.
	/// </summary>
	void UpgradeProgressBar(){
		if ((isPlayer ? BSM.Enemies_InBattle : BSM.Players_InBattle).Count == 0) {
			currentState = TurnState.WON;
			return;
		}
		
		// Cleared while any action plays, so no gauge fills during another fighter's turn.
		if (BSM.CanProgress) {
			this.cur_cooldown = this.cur_cooldown + hero.SPD * Time.deltaTime/2.0f;
			if (cur_cooldown >= max_cooldown) {
				if (isPlayer) {
					currentState = TurnState.AI_CHOOSE;
				}else{
				currentState = TurnState.AI_CHOOSE;
				}
			}
		} 
	}

	void Choose_Action_AI(){
		// select action and choose the target
		TurnHandler myAttack = new TurnHandler ();
		myAttack.Attacker = hero.name;
		myAttack.AttackerGO = this.gameObject;
		if (isPlayer) {
			// Integer Random.Range excludes the upper bound, so the index runs from 0 to Count-1.
			// The list must not be empty.
			myAttack.Attack_TargetGO = BSM.Enemies_InBattle [UnityEngine.Random.Range (0, BSM.Enemies_InBattle.Count)];
		} else {
			myAttack.Attack_TargetGO = BSM.Players_InBattle [UnityEngine.Random.Range (0, BSM.Players_InBattle.Count)];
		}
		// attackList must hold at least one attack.
		int action_Number = UnityEngine.Random.Range (0, hero.attackList.Count);
		myAttack.choosenAttack = hero.attackList[action_Number];

		TGAM = myAttack.Attack_TargetGO.GetComponent<Animator> ();
		BSM.CollectActions(myAttack);
	}


	IEnumerator TimeForAction(){
		if (ActionStarted) {
			yield break;
		}
		// THSM is needed by DoDamage and by the BODY and HEAD aiming cases.
		THSM = TargetToAttack.GetComponent<HeroStateMachine>(); 
		ActionStarted = true;
		BSM.CanProgress = false;


		// The attacker turns to face the target first, then the target turns to face the attacker.
		while (RotateTowardsTarget(TargetToAttack, this.gameObject)) {
			yield return null;
		}
		// register the current status of the element to do an action properly
		do{
			koeff_enemy = 0f;
			Vector3 position_of_enemy = TargetToAttack.transform.position;
			if (position_of_enemy.x > transform.position.x){
				koeff_enemy = -2f;
			} else {
				koeff_enemy = 2f;
			}
			
		}while(false);
		while (RotateTowardsTarget(this.gameObject, TargetToAttack)) {
			yield return null;
		}
			
		// item? 
		
		if (BSM.PerformList[0].choosenAttack.attType == BaseAttack.attackType.ITEM){
	
			// Item: the fighter holds the can for 3 seconds. A copy then flies to the target while
			// the held can is hidden, and the user heals itself by the attack's damage value.
			GAM.SetInteger("AnimID", 17);
			GiveMeCan();
			yield return new WaitForSeconds(3f);
			ChargeCan();
			TakeTheCan();
			CasterEffect();
			BeHealed(BSM.PerformList[0].choosenAttack.attackDamage);
			while(ProjectileAttacks(TargetToAttack.transform.position)){
				yield return null;
			}
			if (effectsPROJ != null){
				DestroyThis(effectsPROJ);
			}
			yield return new WaitForSeconds(weapon.anim_attack_Wait_after);
			if (effectsPROJ != null){
				DestroyThis(effectsCAST);
			}
		}



		// magic attack?
		if (BSM.PerformList[0].choosenAttack.attType == BaseAttack.attackType.MAGIC){
			
			// Magic: the hand effect appears first. After the damage timing, PSY attackers aim 2.5
			// units higher in the DEFAULT body-part case.
			GAM.SetInteger("AnimID", 2);
			HandCasterEffect();
			yield return new WaitForSeconds(weapon.anim_attack_Damage_timing);
			if (hero.ATT_TYPE == BaseHero.BaseAttackType.PSY){
				heightAtt = 2.5f;
			} else {
				heightAtt = 0f;
			}
			CasterEffect();
			SelectTargetPart();
			// Without a projectile effect, the hit effect appears directly at the aimed position.
			if (BSM.PerformList[0].choosenAttack.projectileEffect != null){
				ChargeSpell();	
				while(ProjectileAttacks(targetPosition)){
					yield return null;
				}
				GAM.SetInteger("AnimID", 0);
			} else {
				heightAtt = 0f;
			}
			MakeMagicHitEffect();
			yield return new WaitForSeconds(BSM.PerformList[0].choosenAttack.wait_before_damage);
			DoDamage();
			yield return new WaitForSeconds(0.1f);
			TGAM.SetInteger("AnimID", 0);
			yield return new WaitForSeconds(BSM.PerformList[0].choosenAttack.projEnds);
			if (effectsPROJ != null){
				DestroyThis(effectsPROJ);
			}
			yield return new WaitForSeconds(weapon.anim_attack_Wait_after);
			GAM.SetInteger("AnimID", 0);
						
		}

		//physical attack? 
		
		if (BSM.PerformList[0].choosenAttack.attType == BaseAttack.attackType.MELEE){
			
			// Melee stop point is the target's x plus koeff_enemy times the weapon length, e.g. 5
			// + (-2 × 1.5) = 2.
			targetPosition = new Vector3(TargetToAttack.transform.position.x + koeff_enemy*BSM.PerformList[0].choosenAttack.weaponLength, TargetToAttack.transform.position.y, TargetToAttack.transform.position.z);
			
			CasterEffect();
			// Only WALK and LEAP move the attacker. Any other method attacks from where the
			// attacker stands.
			switch (weapon.move_method){
				case (WeaponSpecs.MovementMethod.WALK):
					GAM.SetInteger("AnimID", 1);

					yield return new WaitForSeconds(0.1f);
					while(WalkTowardsTarget(targetPosition, weapon.walk_speed)){
						yield return null;
					}
					break;

				case (WeaponSpecs.MovementMethod.LEAP):
					GAM.SetInteger("AnimID", 22);

					yield return new WaitForSeconds(0.1f);
					MakeDust();
					while(JumpTowardsTarget(targetPosition, weapon.jump_speed, weapon.jump_height)){
						yield return null;
					}
					MakeDust();
					break;

				default:
					break;
			}
			
			// rotating towards target
			GAM.SetInteger("AnimID", 0);
			// After arriving, the target turns toward the attacker, then the attacker toward the
			// target.
			while (RotateTowardsTarget(this.gameObject, TargetToAttack)) {
				yield return null;
			}


			// attack
			while (RotateTowardsTarget(TargetToAttack, this.gameObject)) {
				yield return null;
			}

			yield return new WaitForSeconds(weapon.anim_attack_Wait_before_attack);
			GAM.SetInteger("AnimID", weapon.attack_animID);
			yield return new WaitForSeconds(weapon.anim_attack_Damage_timing);
			DoDamage();
			MakeHitEffect();
			yield return new WaitForSeconds(0.1f);
			TGAM.SetInteger("AnimID", 0);

			// come back in position
			Vector3 firstPosition = start_position;
			if ((weapon.move_method == WeaponSpecs.MovementMethod.LEAP)||(weapon.move_method == WeaponSpecs.MovementMethod.WALK)){
				yield return new WaitForSeconds(weapon.anim_attack_Wait_after);
				GAM.SetInteger("AnimID", 22);
				MakeDustAttached ();
				// The return leap uses a negative quarter of the jump height, which reverses the
				// vertical push in JumpTowardsTarget. The dust is parented to the fighter so it
				// travels along.
				while(JumpTowardsTarget(firstPosition, weapon.jump_speed, -weapon.jump_height/4f)){
					yield return null;
				}
				MakeDust();
			}
			

			// attack with animation over
		}


		if (BSM.PerformList[0].choosenAttack.attType == BaseAttack.attackType.DEVICE){
	
			// Device: the partner object flies from its saved spot to just above the target, the
			// hit lands, and the partner flies back to that spot.
			device_position = devPartner.transform.position;
			yield return new WaitForSeconds(0.2f);
			
			GAM.SetInteger("AnimID", 2);
			yield return new WaitForSeconds(weapon.anim_attack_Damage_timing);

			// make a projectile
			ChargeDevice();
			CasterEffect();
			
			//telegraph
			yield return new WaitForSeconds(BSM.PerformList[0].choosenAttack.cast_time);
			if (effectsCAST != null){
				DestroyThis(effectsCAST);
			}
			
			while(DeviceAttacks(targetPosition)){
				yield return null;
			}
			GAM.SetInteger("AnimID", 0);
			MakeDeviceHitEffect();
		
			DoDamage();
			
			yield return new WaitForSeconds(0.3f);
			while(DeviceAttacks(device_position)){
				yield return null;
			}
			if (devPartner.GetComponent<Animator>() != null){
				devPartner.GetComponent<Animator>().SetInteger("animID",0);
			}
			
		}

		// The turn is not released while a camera glide holds doingSmthComplecated.
		while (orderCamera.doingSmthComplecated) {
			yield return null;
		}
		GAM.SetInteger("AnimID", 0);
		ZeroState();
	}



	

	
	/// <summary>
	/// MoveTowards never overshoots, so this returns true each frame until the frame of exact
	/// arrival. With an attack projSpeed of 1, the device moves 10 units per second.
	/// </summary>
	bool DeviceAttacks(Vector3 target){

		Vector3 current_loc = Vector3.MoveTowards(devPartner.transform.position, target, projSpeed*Time.deltaTime);
		devPartner.transform.position = current_loc;
		return (target != current_loc);
	}

	bool ProjectileAttacks(Vector3 target){

		// Moves at twice the stored speed: 20 units per second for a spell with projSpeed 1, and
		// 40 for the can.
		Vector3 current_loc = Vector3.MoveTowards(effectsPROJ.transform.position, target, projSpeed*2f*Time.deltaTime);
		effectsPROJ.transform.position = current_loc;
		return (target != current_loc);
	}


	bool WalkTowardsTarget(Vector3 target, float speed){

		Vector3 current_loc = Vector3.MoveTowards(transform.position, target, speed* animSpeed * Time.deltaTime);
		transform.position = current_loc;
		return (target != current_loc);
	}

	/// <summary>
	/// Translates by a multiple of transform.up: -2 times height while x is below half of target.x,
	/// and +1 times height beyond that. It then lifts y to at least target.y and steps toward the
	/// target, returning true until arrival.
	/// </summary>
	bool JumpTowardsTarget(Vector3 target, float speed, float height){

		// moving to the sky
		if (transform.position.x < target.x/2f) {
			transform.Translate (-2f * transform.up * animSpeed * height * Time.deltaTime);
		} else {
			transform.Translate (transform.up * animSpeed * height * Time.deltaTime);
		}
		
		if (transform.position.y < target.y) {
			transform.position = new Vector3(transform.position.x, target.y, transform.position.z);
		}

		// go towards target
		Vector3 current_loc = Vector3.MoveTowards(transform.position, target, speed* animSpeed * Time.deltaTime);
		transform.position = current_loc;
		return (target != current_loc);
	}



	bool RotateTowardsTarget(GameObject target, GameObject executer){
		Vector3 dir = target.transform.position - executer.transform.position;
		theAngle = executer.transform.rotation;
		// Turns forward toward the direction by at most 4.5 radians per second. The direction
		// includes any height difference.
		executer.transform.rotation = Quaternion.LookRotation (Vector3.RotateTowards (executer.transform.forward, dir, 4.5f*Time.deltaTime, 0.0f));
		// An unchanged rotation means the executer already faces the target, which ends the
		// caller's loop.
		if (theAngle == executer.transform.rotation) {
			return false;
		}
		theAngle = executer.transform.rotation;
		return true;
	}

	void MakeDust(){
		effectsDUST = Instantiate (presetdust);
		effectsDUST.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
	}

	void MakeDustAttached(){
		MakeDust ();
		// Parented so the dust follows the fighter during the return leap.
		effectsDUST.transform.SetParent (this.gameObject.transform);
	}

	void CasterEffect(){
		if (BSM.PerformList[0].choosenAttack.casterEffect != null){
			effectsCAST = Instantiate (BSM.PerformList[0].choosenAttack.casterEffect.gameObject);
			effectsCAST.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
		}
	}

	void HandCasterEffect(){
		if (BSM.PerformList[0].choosenAttack.casterHandEffect != null){
			effectsDUST = Instantiate (BSM.PerformList[0].choosenAttack.casterHandEffect.gameObject);
			effectsDUST.transform.position = new Vector3 (mainHand.transform.position.x, mainHand.transform.position.y, mainHand.transform.position.z);
			effectsDUST.transform.SetParent(mainHand.transform);
		}
	}

	void ChargeDevice(){
		if (devPartner.GetComponent<Animator>() != null){
			devPartner.GetComponent<Animator>().SetInteger("animID",1);
		}
		projSpeed = 10f*BSM.PerformList[0].choosenAttack.projSpeed;
		// Aims 2.5 units above the target and 0.2 units toward the attacker.
		targetPosition = new Vector3(TargetToAttack.transform.position.x + 0.1f*koeff_enemy, TargetToAttack.transform.position.y + 2.5f, TargetToAttack.transform.position.z);
		

	}

	void DeviceCasterEffect(){
		if (BSM.PerformList[0].choosenAttack.casterEffect.gameObject != null){
			effectsCAST = Instantiate (BSM.PerformList[0].choosenAttack.casterEffect.gameObject);
			effectsCAST.transform.position = new Vector3 (devPartner.transform.position.x, devPartner.transform.position.y, devPartner.transform.position.z);
		}
	}

	/// <summary>
	/// Effects are parked rather than destroyed: they are moved under BSM.wasteland and
	/// deactivated. A null argument is ignored.
	/// </summary>
	void DestroyThis(GameObject gonner){
		if (gonner != null){
			gonner.transform.SetParent(BSM.wasteland);
			gonner.SetActive(false);
		}

	}

	void ClearEffects(){
		if (effectsCAST != null){
			DestroyThis(effectsCAST);
		}

		if (effectsPROJ != null){
			DestroyThis(effectsPROJ);
		}
		
		if (effectsDMG != null){
			DestroyThis(effectsDMG);
		}

		if (effectsDUST != null){
			DestroyThis(effectsDUST);
		}
	}


	void ChargeSpell(){
		projSpeed = 10f*BSM.PerformList[0].choosenAttack.projSpeed;
		effectsPROJ = Instantiate (BSM.PerformList[0].choosenAttack.projectileEffect.gameObject);
		effectsPROJ.transform.position = new Vector3 (mainHand.transform.position.x, mainHand.transform.position.y, mainHand.transform.position.z);
	}

	void ChargeCan(){
		
		projSpeed = 20f*BSM.PerformList[0].choosenAttack.projSpeed;
		// The copy starts at the held can's pose and is scaled to 30. The held can itself is
		// hidden right after.
		effectsPROJ = Instantiate (theCan);
		effectsPROJ.transform.position = theCan.transform.position;
		effectsPROJ.transform.rotation = theCan.transform.rotation;
		effectsPROJ.transform.localScale = new Vector3(30f,30f,30f);
	}



	/// <summary>
	/// THSM and heightAtt must be set first. DEFAULT aims 0.2 units toward the attacker and
	/// heightAtt above the target's origin. BODY and HEAD use the target's marker objects, and
	/// UNDER aims at the target's origin.
	/// </summary>
	void SelectTargetPart(){
		switch (BSM.PerformList[0].choosenAttack.target_bodypart) {
			
			case BaseAttack.targetBodyPart.DEFAULT:
				
				targetPosition = new Vector3(TargetToAttack.transform.position.x + 0.1f*koeff_enemy, TargetToAttack.transform.position.y + heightAtt, TargetToAttack.transform.position.z);
				break;

			case BaseAttack.targetBodyPart.BODY:
				targetPosition = THSM.t_body.transform.position;
				break;

			case BaseAttack.targetBodyPart.HEAD:
				targetPosition = new Vector3(THSM.t_head.transform.position.x + 0.1f*koeff_enemy, THSM.t_head.transform.position.y, THSM.t_head.transform.position.z);
				break;

			case BaseAttack.targetBodyPart.UNDER:
				targetPosition = TargetToAttack.transform.position;
				break;
			
		}
	}

	void MakeHitEffect(){
		
		if (BSM.PerformList[0].choosenAttack.damageEffect != null){
			// Height is the hand's y plus anim_attac_fix. A hand at 1.8 with the default -1 puts
			// the effect 0.8 above the target's origin.
			heightAtt = mainHand.transform.position.y + weapon.anim_attac_fix;
			effectsDMG = Instantiate (BSM.PerformList[0].choosenAttack.damageEffect.gameObject);
			effectsDMG.transform.position = new Vector3 (TargetToAttack.transform.position.x, TargetToAttack.transform.position.y + heightAtt, TargetToAttack.transform.position.z);
		}
	}


	void MakeDeviceHitEffect(){

		if (BSM.PerformList[0].choosenAttack.damageEffect != null){
			effectsDMG = Instantiate (BSM.PerformList[0].choosenAttack.damageEffect.gameObject);
			effectsDMG.transform.position = new Vector3 (TargetToAttack.transform.position.x, TargetToAttack.transform.position.y + 2.5f, TargetToAttack.transform.position.z);
		}
	}

	void MakeMagicHitEffect(){
		
		if (BSM.PerformList[0].choosenAttack.damageEffect != null){
			effectsDMG = Instantiate (BSM.PerformList[0].choosenAttack.damageEffect.gameObject);
			effectsDMG.transform.position = targetPosition;
		}
	}



	public void BeHealed(float healing){
		hero.curHP = hero.curHP + healing;
		// Healing is capped: 80 + 30 with a base of 100 leaves 100.
		if (hero.curHP >= hero.baseHP) {
			hero.curHP = hero.baseHP;
		}
	}
	void DoDamage(){

		TGAM.SetInteger("AnimID", 9);
		// Damage is STR plus the attack's damage, e.g. 12 + 20 = 32, with no defense applied.
		float damage = hero.STR + BSM.PerformList[0].choosenAttack.attackDamage;
		THSM.TakeDamage(damage);
	}

	public void TakeDamage(float damageAmount){
		hero.curHP = hero.curHP - damageAmount;
		// A fallen fighter leaves both battle lists, and Remove does nothing for the list it is
		// not in. Opponents whose list empties then switch to WON, and HP below zero is clamped to
		// 0.
		if (hero.curHP <= 0) {
			currentState = TurnState.DOWN;
			GAM.SetInteger ("AnimID", 99);
			BSM.Players_InBattle.Remove (this.gameObject);
			BSM.Enemies_InBattle.Remove (this.gameObject);
			tag = "Down";
			if (hero.curHP < 0) {
				hero.curHP = 0f;
			}
		}

	}

	void GiveMeCan(){
		theCan.SetActive(true);
		the_weapon.SetActive(false);
	}

	void TakeTheCan(){
		theCan.SetActive(false);
		the_weapon.SetActive(true);
	}


	


	public void ZeroState(){
		// Drops the action just played, assuming it is still first in PerformList.
		BSM.PerformList.RemoveAt(0);
		BSM.battle_States = BattleStateMachine.PerformAction.WAIT;
		ActionStarted = false;
		cur_cooldown = 0f;
		BSM.CanProgress = true;
		currentState = TurnState.PROCESS;
	}

}
