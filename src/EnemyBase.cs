using UnityEngine;

/// <summary>
/// A pooled enemy: pursues the player, shoots in bursts and strafes (states Pursue, Shoot and
/// Strafe). When killed it tells everyone and goes back to its pool.
/// </summary>
public class EnemyBase : CharacterBase {

	[System.Serializable]
	public class Skills {
		/// <summary>
		/// A burst is aimed straight when Random.value times the curve (read at the time spent in
		/// Shoot) falls below this; otherwise it goes 10 degrees wide.
		/// </summary>
		public float accuracy = 0.5f;
		public AnimationCurve accuracyCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
		public int maxContinousShoots = 3;
		public float shootingPause = 1f;
		public float speed = 3f;
	}

	public Skills skills = new Skills();
	public int scoreValue = 10;
	/// <summary>
	/// Dropped by ScorePickupManager on the kills it picked; none when empty.
	/// </summary>
	public PoolManaged scorePickupPrefab;

	private HealthBar healthBar;
	private bool statesReady;
	private Vector3 lastPosition;

	protected override void Awake(){
		base.Awake();
		// Runs on every spawn from the pool.
		cachedPoolManaged.spawnDelegate = OnSpawn;
	}

	/// <summary>
	/// The enemies stand still while the player is dead and pick up the hunt on a revive.
	/// </summary>
	void OnEnable(){
		EventManager.AddListener(GAME_EVENTS.GAMEPLAY_PLAYER_KILLED, OnPlayerKilled);
		EventManager.AddListener(GAME_EVENTS.GAMEPLAY_PLAYER_REVIVED, OnPlayerRevived);
	}

	void OnDisable(){
		EventManager.RemoveListener(GAME_EVENTS.GAMEPLAY_PLAYER_KILLED, OnPlayerKilled);
		EventManager.RemoveListener(GAME_EVENTS.GAMEPLAY_PLAYER_REVIVED, OnPlayerRevived);
	}

	private void OnSpawn(){
		if(!statesReady){
			statesReady = true;
			SetDefaultWeapon();
			SetupStates();
		}
		energy = maxEnergy;
		impactForce = Vector3.zero;
		lastPosition = cachedTransform.position;
		cachedFSM.SetState("Pursue", false);
	}

	private void SetupStates(){
		StateEnemyPursue pursue = new StateEnemyPursue(this);
		cachedFSM.AddState(new FiniteStateMachine.State("Pursue", new FiniteStateMachine.StateEnterCallback(pursue.OnEnter), new FiniteStateMachine.StateUpdateCallback(pursue.OnUpdate), new FiniteStateMachine.StateExitCallback(pursue.OnExit)));
		StateEnemyShoot shoot = new StateEnemyShoot(this);
		cachedFSM.AddState(new FiniteStateMachine.State("Shoot", new FiniteStateMachine.StateEnterCallback(shoot.OnEnter), new FiniteStateMachine.StateUpdateCallback(shoot.OnUpdate), new FiniteStateMachine.StateExitCallback(shoot.OnExit)));
		StateEnemyStrafe strafe = new StateEnemyStrafe(this);
		cachedFSM.AddState(new FiniteStateMachine.State("Strafe", new FiniteStateMachine.StateEnterCallback(strafe.OnEnter), new FiniteStateMachine.StateUpdateCallback(strafe.OnUpdate), new FiniteStateMachine.StateExitCallback(strafe.OnExit)));
	}

	protected override void Update(){
		base.Update();
		if(IsDead()){
			return;
		}
		facingDirectionAngle.Update();
		modelTransform.eulerAngles = new Vector3(0, facingDirectionAngle.value, 0);

		// Knockback from bullets and explosions dies away in about a third of a second.
		if(impactForce.magnitude > 0.1f){
			characterController.SimpleMove(impactForce);
			impactForce = Vector3.Lerp(impactForce, Vector3.zero, Time.deltaTime * 8f);
		}

		// The clip follows the distance really covered since the last frame.
		if(Time.deltaTime > 0){
			Vector3 moved = cachedTransform.position - lastPosition;
			moved.y = 0;
			bool aiming = cachedFSM.currentState != null && cachedFSM.currentState.name == "Shoot";
			SwitchIdleWalkRunAnimation(moved.magnitude / Time.deltaTime / baseSpeed, currentWeapon.handlingType.ToString(), aiming);
		}
		lastPosition = cachedTransform.position;
	}

	/// <summary>
	/// Turns the model (and with it the weapon) toward a direction on the ground.
	/// </summary>
	public void SetTargetDir(Vector3 dir){
		facingDirectionAngle.targetValue = DorveroTools.GetAngleXZ(Vector3.zero, dir);
	}

	public int GetScoreValue(){
		return scoreValue;
	}

	/// <summary>
	/// Where the enemy is on screen, in NGUI units from the bottom left corner; z is the depth, and
	/// negative behind the camera.
	/// </summary>
	public Vector3 GetScreenPoint(){
		Vector3 screenPoint = GameManager.gameCamera.cachedCamera.WorldToScreenPoint(cachedTransform.position);
		Vector2 adjustment = DorveroTools.NGUIScreenSizeAdjustment;
		return new Vector3(screenPoint.x * adjustment.x, screenPoint.y * adjustment.y, screenPoint.z);
	}

	public bool IsOffScreen(){
		Vector3 screenPoint = GameManager.gameCamera.cachedCamera.WorldToScreenPoint(cachedTransform.position);
		return screenPoint.z < 0 || screenPoint.x < 0 || screenPoint.x > Screen.width || screenPoint.y < 0 || screenPoint.y > Screen.height;
	}

	/// <summary>
	/// False when a collider tagged Wall lies on the line to the target.
	/// </summary>
	public bool IsVisionClearTo(Transform target){
		Vector3 direction = target.position - cachedTransform.position;
		RaycastHit[] hits = Physics.RaycastAll(cachedTransform.position, direction, direction.magnitude);
		for(int i = 0; i < hits.Length; i++){
			if(hits[i].collider.CompareTag("Wall")){
				return false;
			}
		}
		return true;
	}

	public override void ApplyDamage(Bullet bullet){
		if(IsDead()){
			return;
		}
		base.ApplyDamage(bullet);
		AddImpact(bullet.cachedTransform.forward, bullet.impactKnockback);
		OnDamaged();
	}

	public override void ApplyDamage(int damage){
		if(IsDead()){
			return;
		}
		base.ApplyDamage(damage);
		OnDamaged();
	}

	/// <summary>
	/// The bar is made on the first hit and shown again, full alpha, on every hit after.
	/// </summary>
	private void OnDamaged(){
		if(healthBar == null){
			healthBar = HUDManager.CreateHealthBarForCharacter(this);
		}
		healthBar.gameObject.SetActive(true);
		healthBar.value = (float)energy / maxEnergy;
		healthBar.alpha = 1f;
		if(IsDead()){
			Die();
		}
	}

	/// <summary>
	/// Leaving every state first closes Shoot properly, so the next spawn starts clean. The kill
	/// event lets the hero score it and ScorePickupManager drop a pickup here.
	/// </summary>
	private void Die(){
		cachedFSM.SetState(null, false);
		healthBar.gameObject.SetActive(false);
		EventManager<EnemyBase>.Broadcast(GAME_EVENTS.GAMEPLAY_ENEMY_KILLED, this);
		cachedPoolManaged.Despawn();
	}

	private void OnPlayerKilled(){
		if(!IsDead()){
			cachedFSM.SetState(null, false);
		}
	}

	private void OnPlayerRevived(){
		if(!IsDead()){
			cachedFSM.SetState("Pursue", false);
		}
	}
}
