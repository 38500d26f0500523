/*
 * Keeps the serialized movement settings and runtime state for a player crossing the adventure
 * map, driven by the owning Player. CallStart must run once to cache the transform, its animated
 * child, the components and the SlayerMap; after that, CallUpdate runs each frame. Mouse input is
 * turned by raycasts into NavMeshAgent destinations. While moving, downward rays from high above
 * the player check the region and movement-layer colliders, and movement stops when the ground
 * type does not fit lmType. Encounter and UI-window flags block input, and registered place and
 * event objects are updated while the player moves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;

[System.Serializable]
public class AdventureData {
	/// <summary>
	/// Units per second; m_Velocity and the look-ahead probes scale this by Time.deltaTime.
	/// </summary>
	public float speed = 1.0f;
	public bool canBeChased = true;
	public bool playStopAdventure = true;
	public LMType lmType;
	public bool isEncounterEvent, uiWinShow;
	public PlayerMoveState moveState;
	public string currentRegion;
	public LayerMask fogLayer, fogLayerIgnore, lmLayer, regionLayer;
	/// <summary>
	/// Registrations kept without duplicates by the AddRemove methods and updated from
	/// UpdateMapObjects.
	/// </summary>
	private List<PlaceObject> listPlaceObj = new List<PlaceObject>();
	private List<EventObject> listEventObj = new List<EventObject>();
	/// <summary>
	/// The destination handed to the nav agent by CallStartMove, while m_AimPosition follows the
	/// held mouse button.
	/// </summary>
	public Vector3 m_TargetPosition;
	private Vector3 m_AimPosition;
	public bool updateFog = true;
	/// <summary>
	/// Normalized direction toward the target, used to push the region and layer probes ahead of
	/// the player.
	/// </summary>
	private Vector3 m_DirVelocity;
	/// <summary>
	/// Set to speed * deltaTime only on frames that get past the pause and block checks, so
	/// ChangePlayStop reads the value from the last such frame.
	/// </summary>
	private float m_Velocity;
	private LMType m_GroundLMType;
	private Vector3 vZero = Vector3.zero;
	private Player m_Player;
	private SlayerMap m_slayerMap;
	private Transform m_Transform, m_TransformAnim;
	private CharacterController m_CharController;
	private NavMeshAgent m_NavAgent;
	public eMachine EMCH;
	public Texture2D tex2;
	/// <summary>
	/// Per-frame displacement measured from the transform, because the nav agent moves it rather
	/// than this code.
	/// </summary>
	Vector3 m_LastPos, m_VecMove;

	public void CallStart(Player player) {
		this.m_Player = player;
		m_Transform = player.transform;
		// The child must exist, or Find returns null and the next line throws.
		m_TransformAnim = m_Transform.Find("World_Slayer_M");
		m_TransformAnim.rotation = Quaternion.LookRotation(m_Transform.forward, Vector3.up);
		m_CharController = m_Transform.GetComponent<CharacterController>();
		m_slayerMap = Object.FindObjectOfType<SlayerMap>();
		m_NavAgent = m_Transform.GetComponent<NavMeshAgent>();
		// m_DirVelocity is still zero here, so the probe looks straight down and currentRegion is
		// set for the start position.
		CheckRegion();
	}

	public void ChangePlayStop() {
		float distance = Vector3.Distance(m_Transform.position, m_TargetPosition);
		// Toggling is refused near the target; with speed 1 and deltaTime 0.02, m_Velocity is
		// 0.02, so nothing happens within 0.04 units.
		if (distance < (m_Velocity * 2)) {
			return;
		}
		playStopAdventure = !playStopAdventure;
		m_slayerMap.SetAnimPause(!playStopAdventure);
	}

	public void UIWinShow() {
		uiWinShow = true;
		CallStopMove();
	}

	/// <summary>
	/// Clearing the flag at end of frame means CallUpdate later in this same frame still sees the
	/// window as open.
	/// </summary>
	public void UIWinHide() {
		m_Player.StartCoroutine(WaitFrameWin());
	}

	IEnumerator WaitFrameWin() {
		yield return new WaitForEndOfFrame();
		uiWinShow = false;
	}

	public void BeginEncounterEvent() {
		isEncounterEvent = true;
		m_slayerMap.SetAnimPause(true);
		CallStopMove();
	}

	/// <summary>
	/// Passing true delays the reset by one frame, like UIWinHide; false clears the flag and
	/// unpauses at once.
	/// </summary>
	public void EndEncounterEvent(bool callCoroutine) {
		if (callCoroutine) {
			m_Player.StartCoroutine(WaitFrameEvent());
		}
		else {
			isEncounterEvent = false;
			m_slayerMap.SetAnimPause(false);
		}
	}

	IEnumerator WaitFrameEvent() {
		yield return new WaitForEndOfFrame();
		isEncounterEvent = false;
		m_slayerMap.SetAnimPause(false);
	}

	/// <summary>
	/// Adding an object already present, or removing one that is absent, does nothing.
	/// </summary>
	public void AddRemovePlaceObj(PlaceObject plObj, bool add) {
		if (add) {
			if (!listPlaceObj.Contains(plObj)) listPlaceObj.Add(plObj);
		}
		else {
			if (listPlaceObj.Contains(plObj)) listPlaceObj.Remove(plObj);
		}
	}

	public void AddRemoveEventObj(EventObject plObj, bool add) {
		if (add) {
			if (!listEventObj.Contains(plObj)) listEventObj.Add(plObj);
		}
		else {
			if (listEventObj.Contains(plObj)) listEventObj.Remove(plObj);
		}
	}

	public void CallUpdate() {
		if (!playStopAdventure) {
			// While paused, a release not reported by Utils.CheckTouch sets a target and then
			// calls the play/stop button's Action.
			if (Input.GetKeyUp(KeyCode.Mouse0) && !Utils.CheckTouch()) {
				NewTargetNew(Input.mousePosition);
				ButtonPlayStop.Instance.Action();
			}
			return;
		}
		if (isEncounterEvent || !playStopAdventure || uiWinShow) return;

		m_Velocity = speed * Time.deltaTime;

		// Holding the button re-aims every frame, and NewTargetAim stops movement each time.
		if (Input.GetKey(KeyCode.Mouse0)) {
			NewTargetAim(Input.mousePosition);
		}
		if (Input.GetKeyUp(KeyCode.Mouse0) && !Utils.CheckTouch()) {
			NewTargetNew(Input.mousePosition);
			// Turning the clicker off and on again reruns its enable callbacks before it moves to
			// the agent's destination.
			EMCH.clicker.SetActive(false);
			EMCH.clicker.SetActive(true);
			EMCH.clicker.transform.position = this.m_NavAgent.destination;
		}

		// Either probe can call CallStopMove, so the second check reads moveState again before
		// moving.
		if (moveState == PlayerMoveState.Move) {
			CheckRegion();
			CheckLayer();
		}

		if (moveState == PlayerMoveState.Move) {
			m_VecMove = m_Transform.position - m_LastPos;
			m_LastPos = m_Transform.position;
			MoveToTargetNew();
		}

		// Runs even when stopped, passing the last displacement.
		if (updateFog && FogController.Instance != null) {
			FogController.Instance.CallUpdate(m_VecMove);
		}
	}
	Vector3 m_VGr;
	float gravity;
	/// <summary>
	/// Commits the current aim position as the target, then stops at once if the ground ahead is
	/// not allowed.
	/// </summary>
	private void NewTargetNew2() {
		m_TargetPosition = m_AimPosition;
		m_DirVelocity = m_TargetPosition - m_Transform.position;
		m_DirVelocity.Normalize();
		CallStartMove();
		if (!CheckLayer() || !CheckRegion()) {
			CallStopMove();
			return;
		}
	}

	/// <summary>
	/// A fog hit above y 1.17 is ignored; a missed ray leaves a zero point, which passes. A fog
	/// vertex with red above zero takes x and z from a second ray on fogLayerIgnore and y from the
	/// fog hit; otherwise the fog hit point itself becomes the target.
	/// </summary>
	private void NewTargetNew(Vector3 screenPosition) {
		// Clearing the cached collider forces CheckLayer to re-evaluate even over the same ground.
		colliderLayer = null;
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);
		RaycastHit hit, hit2;
		bool check = CheckAlpha(ray, out hit);
		Vector3 point = hit.point;
		if (point.y > 1.17f) {
			return;
		}
		if (check) {
			if (Physics.Raycast(ray, out hit2, 200, (int)fogLayerIgnore)) {
				if (hit2.point.y > 1.17f) {
					return;
				}
				m_TargetPosition = hit2.point;
				m_TargetPosition.y = hit.point.y;
				m_AimPosition = m_TargetPosition;
				// The direction is set before the checks so their probes look ahead toward the new
				// target.
				m_DirVelocity = m_TargetPosition - m_Transform.position;
				m_DirVelocity.Normalize();
				CallStartMove();
				if ((!CheckLayer() || !CheckRegion())) {
					CallStopMove();
					return;
				}
			}
			else return;
		}
		else if (hit.collider != null) {
			m_TargetPosition = hit.point;
			m_DirVelocity = m_TargetPosition - m_Transform.position;
			m_DirVelocity.Normalize();
			CallStartMove();
			if (!CheckLayer() || !CheckRegion()) {
				CallStopMove();
				return;
			}
		}
	}

	/// <summary>
	/// Aim variant that previews the agent destination and clicker through the fog rules of
	/// NewTargetNew without starting movement.
	/// </summary>
	private void NewTargetAim2(Vector3 screenPosition) {
		CallStopMove();
		colliderLayer = null;
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);
		RaycastHit hit, hit2;
		bool check = CheckAlpha(ray, out hit);
		Vector3 point = hit.point;
		if (point.y > 1.17f) {
			return;
		}
		if (check) {
			if (Physics.Raycast(ray, out hit2, 200, (int)fogLayerIgnore)) {
				if (hit2.point.y > 1.17f) {
					return;
				}
				m_AimPosition = hit2.point;
				m_AimPosition.y = hit.point.y;
				this.m_NavAgent.SetDestination(m_AimPosition);
				if ( !EMCH.clicker.activeSelf ) EMCH.clicker.SetActive( true );
				EMCH.clicker.transform.position = new Vector3(m_AimPosition.x, this.m_NavAgent.destination.y, m_AimPosition.z);
			}
			else return;
		}
		else if (hit.collider != null) {
			m_AimPosition = hit.point;
			if (!CheckLayer() || !CheckRegion()) {
				return;
			}
		}
	}

	/// <summary>
	/// The agent is stopped while its destination and the clicker follow the pointer, and only a
	/// ray on fogLayerIgnore is used.
	/// </summary>
	private void NewTargetAim(Vector3 screenPosition) {
		CallStopMove();
		colliderLayer = null;
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);

		RaycastHit hit2;
		if (Physics.Raycast(ray, out hit2, 200, (int)fogLayerIgnore)) {
			m_AimPosition = hit2.point;
			this.m_NavAgent.SetDestination(m_AimPosition);
			if (!EMCH.clicker.activeSelf) EMCH.clicker.SetActive(true);
			EMCH.clicker.transform.position = new Vector3(m_AimPosition.x, this.m_NavAgent.destination.y, m_AimPosition.z);
		}
		else return;
	}

	/// <summary>
	/// Same targeting as NewTargetNew, then steps the transform directly if ground is found four
	/// frames' travel ahead, and stops if it is not.
	/// </summary>
	private void NewTargetOld(Vector3 screenPosition) {
		colliderLayer = null;
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);
		RaycastHit hit, hit2;
		bool check = CheckAlpha(ray, out hit);
		if (check) {
			if (Physics.Raycast(ray, out hit2, 200, (int)fogLayerIgnore)) {
				m_TargetPosition = hit2.point;
				m_TargetPosition.y = hit.point.y;
				m_DirVelocity = m_TargetPosition - m_Transform.position;
				m_DirVelocity.Normalize();
				CallStartMove();
				if ((!CheckLayer() || !CheckRegion())) {
					CallStopMove();
					return;
				}
			}
			else return;
		}
		else if (hit.collider != null) {
			m_TargetPosition = hit.point;
			m_DirVelocity = m_TargetPosition - m_Transform.position;
			m_DirVelocity.Normalize();
			CallStartMove();
			if (!CheckLayer() || !CheckRegion()) {
				CallStopMove();
				return;
			}
		}

		Vector3 v1 = m_Transform.position + Vector3.up * 0.3f + m_DirVelocity * speed * Time.deltaTime * 4;
		Vector3 v2 = Vector3.down;
		if (Physics.Raycast(v1, v2, out hit, 10, (int)fogLayerIgnore)) {
			m_Transform.position += m_DirVelocity * speed * Time.deltaTime;
		}
		else {
			CallStopMove();
		}
	}

	/// <summary>
	/// True only when the fog layer is hit within 1000 units and the fog vertex there has red above
	/// zero; hit holds the fog hit either way.
	/// </summary>
	private bool CheckAlpha(Ray ray, out RaycastHit hit) {
		if (Physics.Raycast(ray, out hit, 1000, (int)fogLayer)) {
			if (FogController.Instance.GetColorVertex(hit.point).r > 0) {
				return true;
			}
			else return false;
		} else return false;
	}

	private void ClearTarget() {
		m_DirVelocity = Vector3.zero;
	}

	/// <summary>
	/// Also clears the stop flag, so a previously stopped agent resumes toward m_TargetPosition.
	/// </summary>
	public void CallStartMove() {
		moveState = PlayerMoveState.Move;
		this.m_NavAgent.SetDestination(m_TargetPosition);
		this.m_NavAgent.isStopped = false;
	}

	public void CallStopMove() {
		moveState = PlayerMoveState.Stop;
		this.m_NavAgent.isStopped = true;
	}

	/// <summary>
	/// Faces the frame's horizontal displacement and stops within 0.01 units of the agent
	/// destination in x and z.
	/// </summary>
	private void MoveToTargetNew() {
		Vector3 dir = m_VecMove;
		dir.y = 0;
		if (dir != vZero) m_TransformAnim.rotation = Quaternion.LookRotation(dir, Vector3.up);
		UpdateMapObjects();
		float distanceTarget = DistanceXZ(m_Transform.position, this.m_NavAgent.destination);
		if (distanceTarget < 0.01f) {
			CallStopMove();
		}
	}

	/// <summary>
	/// Gravity builds while airborne; with deltaTime 0.02 it drops by 0.1962 a frame. Stopping
	/// happens within five steps, 0.1 units at speed 1.
	/// </summary>
	private void MoveToTargetOld() {
		Vector3 v = m_DirVelocity * speed * Time.deltaTime;
		gravity -= 9.81f * Time.deltaTime;
		if (m_CharController.isGrounded) {
			gravity = 0;
		}
		v.y = gravity;
		m_CharController.Move(v);

		Vector3 dir = m_DirVelocity;
		dir.y = 0;
		m_TransformAnim.rotation = Quaternion.LookRotation(dir, Vector3.up);

		float dd = MagnitudeXZ(v);
		float distanceTarget = DistanceXZ(m_Transform.position, m_TargetPosition);
		if (distanceTarget < dd * 5) {
			CallStopMove();
		}

		UpdateMapObjects();
	}

	/// <summary>
	/// Ignores height, so slopes do not delay arrival.
	/// </summary>
	private float DistanceXZ(Vector3 v1, Vector3 v2) {
		float dx = v2.x - v1.x;
		float dz = v2.z - v1.z;
		return Mathf.Sqrt(dx * dx + dz * dz);
	}

	private float MagnitudeXZ(Vector3 v1) {
		return Mathf.Sqrt(v1.x * v1.x + v1.z * v1.z);
	}

	/// <summary>
	/// Ground height plus 0.2 under the player, or 0 if the ray from y 5000 finds nothing.
	/// </summary>
	private float UpdateHeight() {
		Vector3 dirFall = Vector3.down;
		Vector3 backPos = new Vector3(m_Transform.position.x, 5000, m_Transform.position.z);
		RaycastHit hit;
		if (Physics.Raycast(backPos, dirFall, out hit, 5005, (int)fogLayerIgnore)) {
			return hit.point.y + 0.2f;
		}
		else return 0;
	}

	private Collider colliderRegion;
	private RegionMap region;
	/// <summary>
	/// The ray from y 5000 over 5005 units reaches down to y -5, offset four frames ahead. The same
	/// collider returns true at once. A new collider is cached even without a RegionMap, which
	/// returns false. No hit stops movement.
	/// </summary>
	private bool CheckRegion() {
		Vector3 dirFall = Vector3.down;
		RaycastHit hit;
		Vector3 backPos = new Vector3(m_Transform.position.x, 5000, m_Transform.position.z);
		backPos += m_DirVelocity * speed * Time.deltaTime * 4;

		if (Physics.Raycast(backPos, dirFall, out hit, 5005, (int)regionLayer)) {
			if (hit.collider != colliderRegion) {
				colliderRegion = hit.collider;
				region = colliderRegion.GetComponent<RegionMap>();
				if (region != null) {
					currentRegion = region.regionTag;
					m_Player.StartCoroutine(RegionManager.Instance.DelaySetData(region));
					return true;
				}
				else return false;
			}
			else return true;
		}
		else {
			NoGround();
			return false;
		}
	}

	Collider colliderLayer;
	/// <summary>
	/// Caches the last movement-layer collider; an unchanged collider returns true without
	/// rechecking the ground type.
	/// </summary>
	private bool CheckLayer() {
		Vector3 dirFall = Vector3.down;
		RaycastHit hit;
		Vector3 backPos = new Vector3(m_Transform.position.x, 5000, m_Transform.position.z);
		backPos += m_DirVelocity * speed * Time.deltaTime * 4;
		if (Physics.Raycast(backPos, dirFall, out hit, 5005, (int)lmLayer)) {
			if (hit.collider != colliderLayer) {
				colliderLayer = hit.collider;
				LayerMovement lm = colliderLayer.GetComponent<LayerMovement>();
				if (lm) {
					m_GroundLMType = lm.layerMove;
					bool isGround = CheckLMGround(lmType, m_GroundLMType);
					if (!isGround) {
						CallStopMove();
						return false;
					}
					return true;
				}
				CallStopMove();
				Debug.LogError(colliderLayer.gameObject.name + "[LayerMovement == NULL]");
				return false;
			}
			else {
				return true;
			}
		}
		else {
			NoGround();
			return false;
		}
	}

	private void NoGround() {
		CallStopMove();
	}

	/// <summary>
	/// Only objects whose lmType passes CheckLM for this player are updated.
	/// </summary>
	void UpdateMapObjects() {
		PlaceObject pl = null;
		for (int i = 0; i < listPlaceObj.Count; i++) {
			pl = listPlaceObj[i];
			if (CheckLM(pl.lmType)) {
				pl.CallUpdate();
			}
		}
		EventObject eObj = null;
		for (int i = 0; i < listEventObj.Count; i++) {
			eObj = listEventObj[i];
			if (CheckLM(eObj.lmType)) {
				eObj.CallUpdate();
			}
		}
	}

	/// <summary>
	/// Probes eight frames' travel ahead from just above the player; a collider without
	/// LayerMovement stops without calling the agent.
	/// </summary>
	private bool CheckStayLM() {
		Vector3 v = m_Transform.position + Vector3.up * 0.3f + m_DirVelocity * speed * Time.deltaTime * 8;
		Vector3 v1 = Vector3.down;
		RaycastHit hit;
		if (Physics.Raycast(v, v1, out hit, 5, (int)fogLayerIgnore)) {
			LayerMovement lm = hit.collider.GetComponent<LayerMovement>();
			if (lm) {
				m_GroundLMType = lm.layerMove;
			}
			else {
				moveState = PlayerMoveState.Stop;
				Debug.LogError("LayerMovement == NULL");
				return false;
			}
			bool isGround = CheckLMGround(lmType, m_GroundLMType);
			if (!isGround) {
				CallStopMove();
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fly allows Fly and Land, Hover allows Land and Water, Land allows Land and Hover, Water
	/// allows Water and Hover; any other type fails.
	/// </summary>
	public bool CheckLM(LMType lm) {
		if (lmType == LMType.Fly) {
			if (lm == LMType.Fly || lm == LMType.Land) {
				return true;
			}
			return false;
		}
		if (lmType == LMType.Hover) {
			if (lm == LMType.Land || lm == LMType.Water) {
				return true;
			}
			return false;
		}
		if (lmType == LMType.Land) {
			if (lm == LMType.Land || lm == LMType.Hover) {
				return true;
			}
			return false;
		}
		if (lmType == LMType.Water) {
			if (lm == LMType.Water || lm == LMType.Hover) {
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Same table as CheckLM but for the given type, not the lmType field.
	/// </summary>
	public bool CheckLMGround(LMType lmType, LMType ground) {
		if (lmType == LMType.Fly) {
			if (ground == LMType.Fly || ground == LMType.Land) {
				return true;
			}
			return false;
		}
		if (lmType == LMType.Hover) {
			if (ground == LMType.Land || ground == LMType.Water) {
				return true;
			}
			return false;
		}
		if (lmType == LMType.Land) {
			if (ground == LMType.Land || ground == LMType.Hover) {
				return true;
			}
			return false;
		}
		if (lmType == LMType.Water) {
			if (ground == LMType.Water || ground == LMType.Hover) {
				return true;
			}
			return false;
		}
		return false;
	}
}
