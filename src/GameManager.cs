/*
 * Runs a mission as a chain of levels. StartMission reads saved progress and calls StartNextLevel,
 * whose coroutine removes the previous level's ball, enemy and player, builds the next level from
 * prefabs, slides the new court into place and starts the PlayGame coroutine. PlayGame plays one
 * turn per loop: it shoots the ball at a sampled floor point, judges the player's mouse press
 * against a countdown window and applies combo damage until a win, an early press or a miss. The
 * end of a level calls FinishLevel, which advances levelIndex, resets saved progress after the
 * last level and invokes OnLevelFinished. These coroutines share levelIndex, firstTime,
 * hasToGoBack, currentCombo and the turn and game states, and SetCurrentMissionConfig must run
 * before StartMission so that currentMission exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class GameManager : MonoBehaviour {

	#region Game Sub-Systems
	public BallController gameBall;
	public PlayerController player;
	public EnemyController enemy;
	/// <summary>
	/// Court of the previous level, kept only so it can slide away while the new one slides in, and
	/// destroyed a few seconds later.
	/// </summary>
	public GameCourt oldCourt;
	public GameCourt currentCourt ;
	#endregion

	#region Game Configuration
	[SerializeField]
	public Level currentLevel;
	[SerializeField]
	public Mission currentMission;
	public int levelIndex;
	/// <summary>
	/// Set by StartMission so the first level of a run uses the entry transition instead of the
	/// between-levels slide; cleared once that level starts.
	/// </summary>
	public bool firstTime = false;
	/// <summary>
	/// True when saved progress is lower than the levelIndex held when StartMission ran; the first
	/// level then brings the new court in from positive z and keeps the player's previous position.
	/// </summary>
	public bool hasToGoBack = false;
	private TopBar topBar;
	#endregion

	#region Game State
	public TurnState turnState = TurnState.none ;
	public GameState gameState = GameState.none;
	#endregion

	#region Handlers
	public GameFinishedDelegate OnLevelFinished; 
	public GameFinishedDelegate OnMissionFinished;
	#endregion

	/// <summary>
	/// Object id of the current pro cup, used as the progress key instead of the avatar when
	/// isProCupMission is set.
	/// </summary>
	public string proCupID;

	#region Prefabs Directories
	public static string LEVELS_PREFABS = "Prefabs\\InGame\\Levels\\";
	public static string CHARACTER_PREFABS = "Prefabs\\InGame\\Characters\\";
	public static string BALLS_PREFABS = "Prefabs\\InGame\\Balls\\";
	public static string FLOOR_INDICATOR_PREFABS = "Prefabs\\InGame\\TapIndicator\\FloorIndicator\\";
	public static string FEEDBACK_INDICATOR_PREFABS = "Prefabs\\InGame\\TapIndicator\\FeedbackIndicator\\";
	public static string MISSION_ICON_SPRITES = "Prefabs\\InGame\\Missions\\";
	#endregion


	#region StartGame
	/// <summary>
	/// Must run after SetCurrentMissionConfig. The comparison reads levelIndex before it is
	/// overwritten, so resuming at a lower saved level than the one just played triggers the
	/// backwards transition. TopBar and Sky are cached here for StartNextLevel and CreateGame.
	/// </summary>
	public void StartMission () {
		AudioManager.PlayMusic(MusicClip.IngameMusic);
		AudioManager.PlayAmbient(currentMission.iconAsset);
		if (GetCurrentMissionSavedProgress() < levelIndex) {
			hasToGoBack = true ;
		}
		levelIndex = GetCurrentMissionSavedProgress ();
		firstTime = true;
		topBar = FindObjectOfType<TopBar>();
		sky = GameObject.Find ("Sky");
		StartNextLevel ();
	}

	private void OnDisable() {
		AudioManager.StopAmbient();
	}

	GameObject sky;
	#endregion

	#region Mission Stage State
	/// <summary>
	/// Endless missions always restart at level 0; other missions store progress per pro cup id or
	/// per current avatar.
	/// </summary>
	public int GetCurrentMissionSavedProgress() {
		if (isEndless) {
			return 0 ;
		}
		if (isProCupMission) {
			return UserInventory.GetMissionSavedProgression (proCupID);
		} else {
			return UserInventory.GetMissionSavedProgression(UserInventory.GetCurrentAvatar());
		}
	}

	public bool isEndless {
		get {
			return (currentMission is EndlessMission);
		}
	}

	/// <summary>
	/// True when levelIndex is a multiple of endlessMonssisPerCheckpoint, level 0 included; with 5
	/// per checkpoint that is levels 0, 5 and 10.
	/// </summary>
	public bool isEndlessCheckpoint {
		get {
			return (levelIndex % GameConfiguration.instance.gameplayConfiguration.endlessMonssisPerCheckpoint == 0) ;
		}
	}
	public int nextEndlessCheckpointReward {
		get {
			return GetCheckpointReward (levelIndex) ;
		}
	}
	public bool isProCupMission ;

	/// <summary>
	/// The pro cup id is read from the inventory here, so the pro cup must already be current
	/// before this call.
	/// </summary>
	public void SetCurrentMissionConfig( MissionProperties properties , bool isProCupMission) {
		this.isProCupMission = isProCupMission ;
		currentMission = new Mission(properties);
		if (isProCupMission) {
			proCupID = UserInventory.GetCurrentProCup().properties.objectId ;
		}
	}

	/// <summary>
	/// levelIndex / endlessMonssisPerCheckpoint is integer division, so FloorToInt receives a whole
	/// number. Example: 5 per checkpoint, base 10, increment 2, levelIndex 7: checkpoint 1 + 1 = 2,
	/// and the reward is 2 * 5 * (10 + 2 * 2) = 140.
	/// </summary>
	public int GetCheckpointReward(int levelIndex) {
		int cualCheckpoint = 1 + Mathf.FloorToInt (levelIndex / GameConfiguration.instance.gameplayConfiguration.endlessMonssisPerCheckpoint) ;
		GameplayConfiguration conf = GameConfiguration.instance.gameplayConfiguration;

		return cualCheckpoint * conf.endlessMonssisPerCheckpoint *(conf.endlessBaseCoinReward + conf.endlessIncrementalCoinReward * cualCheckpoint);
	}
	#endregion

	#region Create Game navigation
	/// <summary>
	/// Spawns the court for currentLevel.backgroundAsset at the origin and copies its sky texture
	/// onto the cached Sky. It then spawns the ball, a random enemy from currentLevel.enemies and
	/// the current avatar's player, all parented to this object. The ball starts at the enemy's
	/// position because PlayGame's first shot leaves from the enemy.
	/// </summary>
	void CreateGame() {

		currentCourt = Instantiate( ResourcesManager.Load<GameObject> (LEVELS_PREFABS + currentLevel.backgroundAsset) , Vector3.zero ,Quaternion.identity).GetComponent<GameCourt>();
		currentCourt.transform.SetParent (transform , true);
		sky.GetComponent<MeshRenderer>().material.mainTexture = currentCourt.skyTexture;
		gameBall =  Instantiate( ResourcesManager.Load<GameObject> (BALLS_PREFABS + "Pelota")).GetComponent<BallController>();
		gameBall.transform.SetParent (transform);


		// The integer Random.Range excludes its upper bound, so every index falls inside enemies;
		// with an empty array it returns 0 and the lookup throws.
		int combationEnemy = UnityEngine.Random.Range (0 , currentLevel.enemies.Length);
		enemy = Instantiate ( ResourcesManager.Load<GameObject> (CHARACTER_PREFABS + currentLevel.enemies[combationEnemy].skinAsset)).GetComponent<EnemyController>();
		enemy.transform.SetParent (transform);
		enemy.enemy = currentLevel.enemies [combationEnemy];

		player = Instantiate ( ResourcesManager.Load<GameObject> (CHARACTER_PREFABS + UserInventory.GetCurrentAvatar())).GetComponent<PlayerController>();
		player.transform.SetParent (transform);

		gameBall.transform.position = enemy.transform.position;

		Analytics.Track (AnalyticsEventType.LevelStart, "Mission_" + currentMission.properties.name + "_Level" + levelIndex, "Creating Level " + currentLevel.properties.objectId);
	}

	/// <summary>
	/// Resets the enemy life bar before the coroutine builds the level; the bottom bar and the
	/// progress display are updated in the same frame.
	/// </summary>
	public void StartNextLevel () {
		topBar.SetEnemyLife (1f);
		StartCoroutine (StartNextLevelInternal());	
		FindObjectOfType<GamePlayUI> ().HideBottomBar();
		FindObjectOfType<GamePlayUI> ().UpdateProgress();
	}	

	/// <summary>
	/// Everything before the final wait runs on the first frame. PlayGame is started as a separate
	/// coroutine and is not awaited.
	/// </summary>
	public IEnumerator StartNextLevelInternal() {
		// Player position used by the go-back transition when no earlier court exists.
		Vector3 oldPlayerPosition = Vector3.forward * 25;

		// A previous level exists. Its characters and ball are destroyed now, and its court is
		// kept as oldCourt for the slide-out.
		if (currentCourt != null) {
			Destroy (gameBall.gameObject);
			gameBall = null;
			Destroy (enemy.gameObject);
			enemy = null;
			oldPlayerPosition = player.transform.position;
			Destroy (player.gameObject);
			player = null;

			oldCourt = currentCourt;
			currentCourt = null;

		}

		// Indexes by levelIndex, which FinishLevelInternal has already advanced after a win.
		currentLevel = currentMission.GetLevelAt (levelIndex);

		TimeManager.SetGameTime (currentLevel.gameSpeedMultiplier);

		CreateGame ();

		// Distances that place the new court just beyond the old one. Example: a new begin z of
		// -20 and an old end z of 30 give a chunkSpace of 50. The new court then starts at z -49
		// (with the extra 1 forward and 0.1 down), and the old court moves to z 50, both over 2
		// seconds.
		float reverseChunkSpace = Mathf.Abs(currentCourt.end.position.z);
		float chunkSpace = Mathf.Abs(currentCourt.begin.position.z);
		if (oldCourt != null) {
			chunkSpace += System.Math.Abs(oldCourt.end.position.z);
			reverseChunkSpace += System.Math.Abs(oldCourt.begin.position.z);
			// On the first level of a run the old court is either removed at once or, when going
			// back, slid the other way to -reverseChunkSpace and destroyed after 3 seconds.
			if (firstTime) {
				if (!hasToGoBack) {
					Destroy (oldCourt.gameObject);
				} else {
					oldCourt.MoveToPosition (Vector3.forward * -reverseChunkSpace, 2 ) ;
					Destroy (oldCourt.gameObject, 3);
				}
			} else {
				oldCourt.MoveToPosition (Vector3.forward * chunkSpace, 2);
				Destroy (oldCourt.gameObject, 2);
			}
		}

		// The enemy and ball stay hidden until PlayGame's delay ends.
		enemy.gameObject.SetActive (false);
		gameBall.gameObject.SetActive (false);
		
		if (firstTime) {
			firstTime = false;

			if (hasToGoBack) {
				hasToGoBack = false;
				player.transform.position = oldPlayerPosition;
				// Going back: the new court starts reverseChunkSpace ahead and slightly raised,
				// the player keeps its old position, and play waits 2.05 s so the 2 s slide
				// finishes first.
				currentCourt.transform.position = Vector3.forward  * reverseChunkSpace + Vector3.up * 0.1f;
				currentCourt.MoveToPosition (Vector3.zero ,2.0f);
				StartCoroutine(PlayGame(2.05f));
			} else {
				StartCoroutine(PlayGame(.05f));
			}
		} else {
			// Between levels the new court enters from -chunkSpace, and the 2.05 s delay lets its
			// 2 s slide finish before play starts.
			currentCourt.transform.position = Vector3.forward  * - chunkSpace + Vector3.down * 0.1f + Vector3.forward  ;
			currentCourt.MoveToPosition (Vector3.zero ,2.0f);
			StartCoroutine(PlayGame(2.05f));
		}
		yield return new WaitForSeconds (0.1f);
	}
	#endregion

	#region Finish Game
	public void FinishLevel () {
		StartCoroutine(FinishLevelInternal());
	}
	/// <summary>
	/// Only a victory advances levelIndex. After the last level the state becomes completedMission
	/// and saved progress for this cup or avatar is reset to 0. After 0.5 s, and only when a
	/// handler is attached, the endless score (levels cleared) is recorded and OnLevelFinished
	/// runs. Game time is then reset.
	/// </summary>
	public IEnumerator FinishLevelInternal () {



		if (gameState == GameState.victory) {

			Analytics.Track (AnalyticsEventType.LevelEnd, "Mission_" + currentMission.properties.name + "_Level" + levelIndex, "Finished Level " + currentLevel.properties.objectId);

			levelIndex++;
			if (currentCourt != null)
				currentCourt.AnimateVictory();

			if (levelIndex >= currentMission.GetLevelsLenght() ) {
				gameState = GameState.completedMission;
				AudioManager.PlayFx(FxClip.MediumWin);
				ResetMissionProgress() ;
			} else {
				AudioManager.PlayFx(FxClip.SmallWin);
			}
		}
		yield return new WaitForSeconds (0.5f);

		if (OnLevelFinished != null) {
			
			if (isEndless) {
				GameSocial.RecordScore(levelIndex) ;	
			}
			OnLevelFinished.Invoke (this);

		}

		TimeManager.ResetGameTime ();
	}

	public void ResetMissionProgress() {
		if (isProCupMission) { 
			UserInventory.SetMissionSavedProgression (proCupID, 0);
		} else {
			UserInventory.SetMissionSavedProgression (UserInventory.GetCurrentAvatar() , 0);	
		}
	}


	#endregion

	#region Main Gameplay
	/// <summary>
	/// Count of consecutive perfect taps. Any normal tap, early press or miss resets it, and it is
	/// clamped to MAX_COMBO at the end of each turn.
	/// </summary>
	int currentCombo = 0 ;
	/// <summary>
	/// Seconds left in the current turn's countdown. It decreases with game time and is zeroed as
	/// soon as the turn is decided; CheatWin also writes it.
	/// </summary>
	float showIndicatorTime;

	public static int MAX_COMBO = 10;



	/// <summary>
	/// Each loop is one turn. The enemy's random move shoots the ball toward a sampled floor point
	/// while the player runs there. The turn waits while the game is paused, then counts
	/// showIndicatorTime down: a press in the last tapTime seconds succeeds, while an earlier press
	/// or no press fails. The loop ends once a turn leaves gameState at victory or defeat.
	/// </summary>
	public IEnumerator PlayGame(float delay) {
		// The tutorial stays active until the first successful tap, which is recorded in
		// PlayerPrefs.
		bool tapTutorial = PlayerPrefs.GetInt("tapTutorialDone" , 0 ) == 0;
		GamePlayUI gameUI = FindObjectOfType<GamePlayUI>();

		if (tapTutorial ) {
			gameUI.tutorialText.gameObject.SetActive (true) ;
			gameUI.tutorialText.ID = "TUTORIAL_HOLD";
		}
		player.animationController.RunRight ();

		yield return new WaitForSeconds (delay);
		UIController.Instance.ShowPopup (Popup.countdown);

		gameState = GameState.starting;
		enemy.gameObject.SetActive (true);
		gameBall.gameObject.SetActive (true);

		gameState = GameState.playing;
		while (gameState == GameState.playing) {
			turnState = TurnState.none;
			float damageDone = 0;




			int cualMove = UnityEngine.Random.Range (0, enemy.enemy.enemyMoves.Length);
			Tap elTap = enemy.enemy.enemyMoves [cualMove].tap ;
			Shoot elShoot = enemy.enemy.enemyMoves [cualMove].shoot ;

			Vector3 tapPosition = GetTapPosition( elTap )  ;
			float tapTime = elTap.properties.tapTimeWindow.GetSample() ;

			showIndicatorTime = elTap.properties.tapShowLocationTime.GetSample () ;

			gameBall.DoShoot (elShoot , enemy.transform.position + Vector3.forward  , tapPosition , showIndicatorTime );

			// The player gets the ball's flight time minus the tap window to reach the tap point.
			player.Move (tapPosition , gameBall.shootTime - tapTime);

			while (TimeManager.IsGamePaused) {
				yield return new WaitForEndOfFrame ();
			}

			//sonido de pelota en movimiento
			AudioManager.PlayFx(FxClip.BallMoving);
			while (showIndicatorTime > 0 ) {
				if (tapTutorial) {
					// In the tutorial, game time scales with remaining time over the window. The
					// scale is 1 before the window (Lerp clamps it), about 0.5 halfway through and
					// near 0 at the end.
					float showNormalized = (showIndicatorTime / tapTime);
					TimeManager.SetGameTime ( Mathf.Lerp (0 , 1 , showNormalized ) );
					
					if (showIndicatorTime < tapTime ) {
						gameUI.tutorialText.ID = "TUTORIAL_TAP";
					}
				}

				if (turnState == TurnState.none && !TimeManager.IsGamePaused) {
					if (Input.GetMouseButton (0)) {
						// Outside the tutorial every press is judged. In the tutorial, presses
						// before the window are ignored instead of failing the turn.
						if (!tapTutorial || showIndicatorTime < tapTime) {
							if (showIndicatorTime < tapTime) {
								FeedbackIndicator showIndicator = Instantiate (ResourcesManager.Load<GameObject> (FEEDBACK_INDICATOR_PREFABS + "FeedbackIndicator")).GetComponent<FeedbackIndicator> ();
								showIndicator.transform.position = new Vector3 (player.transform.position.x, player.transform.position.y, player.transform.position.z);

								FeedbackIndicator showDamageIndicator = Instantiate (ResourcesManager.Load<GameObject> (FEEDBACK_INDICATOR_PREFABS + "DamageIndicator")).GetComponent<FeedbackIndicator> ();
								showDamageIndicator.transform.position = enemy.transform.position;

								// Perfect tap: the combo grows first, so damage is combo + 1 and
								// the new combo is paid out as soft currency. Example: a combo of
								// 2 becomes 3, dealing 4 damage and paying 3 coins. The clamp
								// comes later, so a tap at MAX_COMBO deals MAX_COMBO + 2 damage.
								if (showIndicatorTime < GameConfiguration.instance.gameplayConfiguration.perfectTimeTreshold) {
									currentCombo++;
									showIndicator.ShowExcelent (currentCombo);

									showDamageIndicator.ShowExcelent (currentCombo);
									damageDone = currentCombo + 1;
									UserInventory.GainSoftCurrency(currentCombo);

									AudioManager.PlayFx(FxClip.SpecialHit);
									AudioManager.PlayFx(FxClip.GetCoin);
									Analytics.Track (AnalyticsEventType.None , string.Empty ,  "player hit ball " + currentLevel.properties.objectId );
									showIndicatorTime = 0;
								} else {
									AudioManager.PlayFx(FxClip.NormalTap);
									currentCombo = 0;
									showIndicator.ShowGood ();
									showDamageIndicator.ShowGood ();
									damageDone = 1;
									showIndicatorTime = 0;
								}
								if (tapTutorial) {
									gameUI.tutorialText.gameObject.SetActive (false) ;
									tapTutorial = false;
									PlayerPrefs.SetInt("tapTutorialDone" , 1);
								}
								// With turnState success no further presses are read, and the
								// zeroed countdown ends the loop after this frame.
								turnState = TurnState.success;


								// Restores normal game speed, which the tutorial may have lowered.
								TimeManager.ResetGameTime ();

							} else {
								// A press before the window: the player swings anyway and the turn
								// fails.
								player.HitBall (tapPosition);
								turnState = TurnState.fail;
								currentCombo = 0;
								showIndicatorTime = 0;
							}
						}
					}
				}	
				// Counts down in game time, so slowed or paused time stretches the window.
				showIndicatorTime -= TimeManager.gameDeltaTime;
				yield return new WaitForEndOfFrame ();
			}

			// No press during the countdown: the ball is sent 10 forward and 15 up over 1 s, and
			// the turn fails.
			if (turnState == TurnState.none) {
				turnState = TurnState.fail;
				currentCombo = 0;
				gameBall.DoShoot (GetMessiAttack().shoot , gameBall.transform.position , gameBall.transform.position + Vector3.forward*10 + Vector3.up * 15, 1.0f ) ;
				Analytics.Track (AnalyticsEventType.None , string.Empty ,  "player lost level " + currentLevel.properties.objectId );
			}
			// Caps the combo that is shown and carried into the next turn.
			currentCombo = System.Math.Min(currentCombo, GameManager.MAX_COMBO);


			FindObjectOfType<GamePlayUI>().SetCombo(currentCombo);

			// A successful return. It is a victory if this hit empties the enemy's health, and
			// then the super shot aims at floor point (0.5, 1.0); otherwise it is a normal hit.
			if (turnState == TurnState.success ) {
				enemy.RecieveDamage(damageDone);
				topBar.SetEnemyLife(enemy.currentHealthNormalized);
				if (enemy.currentHealthNormalized <= 0) {
					gameState = GameState.victory;

					tapPosition = GameFloor.GetTapPosition(new Vector2(0.5f , 1.0f )) ; 
					player.SuperShot (tapPosition );
				} else {
					
					player.HitBall (tapPosition);
				}

				//tiempo de vuelo activo
				Attack messiAttack = GetMessiAttack ();
				// The return shot always uses the GetMessiAttack attack aimed at a sampled tap
				// point, and the enemy runs there only while play continues.
				tapPosition = GetTapPosition( messiAttack.tap );


				gameBall.DoShoot (messiAttack.shoot , player.transform.position , tapPosition);

				if (gameState == GameState.playing) { enemy.Move (tapPosition , gameBall.shootTime); }

				bool enemyHittedBall = false;
				// Waits for the flight to end; the enemy's hit starts once 0.2 s or less of flight
				// remain, at most once per flight.
				while (gameBall.shooting) {
					if (!enemyHittedBall && gameBall.shootTime - gameBall.currentShootTime <= 0.2F)
					{
						if(gameState != GameState.victory) enemy.HitBall (tapPosition);
						enemyHittedBall = true ;
					}

					yield return new WaitForEndOfFrame ();
				}
				// EnemyCelebration is called by name through Invoke, so renaming that method would
				// break this call without a compile error.
				if(gameState != GameState.victory)Invoke ("EnemyCelebration" , 0.2f );
			}

			// A failed turn, from an early press or a miss, ends the level as a defeat.
			if (turnState == TurnState.fail) {
				gameState = GameState.defeat;
			}

			if (gameState == GameState.victory || gameState == GameState.defeat) {
				if (gameState == GameState.victory) {
					// On victory the ball is shot 10 back and 5 up at the court's x. The enemy
					// spins, rises to y 25, drifts to a random x and shrinks to nothing over 2 s.
					Vector3 shootDirection = gameBall.transform.position - Vector3.forward * 10 + Vector3.up * 5;
					shootDirection.x = currentCourt.transform.position.x;
					gameBall.DoShoot (GetMessiAttack().shoot , gameBall.transform.position , shootDirection , 1.0f ) ;
					enemy.animationController.GetComponent<FaceCamera>().enabled = false;
					enemy.animationController.transform.DOLocalRotate(new Vector3(0,0 , 680 ) , 1.0f, RotateMode.LocalAxisAdd);
					enemy.transform.DOMoveY(25 , 2 );
					enemy.transform.DOMoveX(Random.Range (-5f, 5f) , 1.0f );
					enemy.transform.DOScale(0 , 2 );
				}

				// FinishLevel runs as its own coroutine. After 0.2 s the player runs 15 units past
				// the last tap point, and the while condition then ends the loop.
				FinishLevel ();

				yield return new WaitForSeconds (0.2f );


				player.Move (tapPosition  +Vector3.forward * 15,  1) ;

			}
		}
	}
	/// <summary>
	/// Acts only during a PlayGame turn. It zeroes the countdown and marks the turn a success, so
	/// the loop goes straight to its damage and health check.
	/// </summary>
	public void CheatWin() {
		showIndicatorTime = 0;
		turnState = TurnState.success;
		enemy.RecieveDamage (1000);
		topBar.SetEnemyLife(enemy.currentHealthNormalized);
	}

	public void EnemyCelebration() {
		enemy.Celebrate () ;
	}

	/// <summary>
	/// Builds a new Attack on each call from the configuration object named "Messi_Attack"; if that
	/// object is missing or is not AttackProperties, the as cast passes null.
	/// </summary>
	public Attack GetMessiAttack() {
		return new Attack(GameConfiguration.instance.GetObjectByName("Messi_Attack") as AttackProperties);
	}

	/// <summary>
	/// Samples the tap's configured floor point and maps it to world space through GameFloor.
	/// </summary>
	public Vector3 GetTapPosition(Tap tap) {


		Vector2 point = tap.properties.tapPointPosition.GetSample();
		return GameFloor.GetTapPosition (point );
	}
	#endregion
}

public enum TurnState {
	none , 
	success ,
	fail
}

public enum GameState {
	none , 
	starting ,
	playing,
	paused , 
	retrying ,
	victory,
	defeat,
	completedMission
}


public delegate void GameFinishedDelegate(GameManager gameManager);

public delegate void GameMissionProgressDelegate(int actualIndex , bool has_coins);
