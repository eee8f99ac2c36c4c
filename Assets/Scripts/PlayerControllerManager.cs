/*
 * Drives the player's Animator from the shared turnPlayer flags on every physics step, and adds
 * each step's duration to the saved TimePlaySave total. The Animator's own StartColtAnimation
 * parameter selects which pair of locomotion booleans is written: plain StartWalk/StartRun or
 * StartWalkColt/StartRunColt. The twelve StartAttack booleans are handled the same way in both
 * modes. Walking enables root motion and running disables it. The turnPlayer fields read here are
 * written by other components such as RotationJoystick and PlayerManager, so the result depends on
 * what they set before each physics step.
 */
using UnityEngine;

public class PlayerControllerManager : MonoBehaviour {

	/// <summary>
	/// Duration of the current physics step; it is recomputed every FixedUpdate and only used to
	/// grow the saved play time.
	/// </summary>
	private float TimePlay;
	public Animator PlayerAnimator;
	public GameObject Player;

	void Start () {

		// Looked up by tag once at startup, so it replaces whatever was assigned in the Inspector.
		Player = GameObject.FindGameObjectWithTag ("Player");
	}
		
	void FixedUpdate(){ 

		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so each call adds one
		// step: with a 0.02 s step, 50 calls add 1.0 to TimePlaySave. The total is read from and
		// written back to PlayerPrefs every step rather than kept in a field.
		TimePlay = 1.0f * Time.deltaTime; 
		PlayerPrefs.SetFloat ("TimePlaySave", PlayerPrefs.GetFloat ("TimePlaySave") + TimePlay);

				// StartColtAnimation is read back from the Animator, not from turnPlayer, so
				// whatever sets that parameter decides which locomotion branch runs. In either
				// branch the booleans of the other mode are left as they were.
				if (PlayerAnimator.GetBool ("StartColtAnimation") == false) {
						// Locomotion booleans only turn on while StartAction is set; otherwise the
						// else branch clears both and restores root motion.
						if (turnPlayer.StartAction == true) {
								// Walk is chosen only when StartWalk holds and the speed is at or
								// below 0.9. If StartWalk is set with a speed above 0.9 and
								// StartRun is not set, neither check matches and the parameters
								// keep their previous values.
								if (turnPlayer.StartWalk == true && turnPlayer.SpeedRunAndWalk <= 0.9f) {	
										PlayerAnimator.SetBool ("StartWalk", true);
										PlayerAnimator.SetBool ("StartRun", false);
										PlayerAnimator.applyRootMotion = true;
								}
				
							if (turnPlayer.StartRun == true) {
									// 6 is the run threshold: any lower speed with StartRun set
									// plays the walk state instead. PlayerManager drops the speed
									// to 0.1 while touching a wall, so a running player against a
									// wall takes the else branch and animates as walking with root
									// motion.
									if (turnPlayer.SpeedRunAndWalk >= 6) { 
											PlayerAnimator.SetBool ("StartRun", true);
											PlayerAnimator.SetBool ("StartWalk", false);
											// Root motion is off while running, so the run
											// animation's own displacement is not applied to the
											// transform. Movement then comes only from script
											// translation, such as RotationJoystick's Translate
											// call.
											PlayerAnimator.applyRootMotion = false;
									} else {
											PlayerAnimator.SetBool ("StartWalk", true);
											PlayerAnimator.SetBool ("StartRun", false);
											PlayerAnimator.applyRootMotion = true;
									}
							}

				} else {

					PlayerAnimator.SetBool ("StartWalk", false);
					PlayerAnimator.SetBool ("StartRun", false);
					PlayerAnimator.applyRootMotion = true;
				}

		} else {

			// Same decision tree as the plain branch, with the same 0.9 and 6 thresholds, but
			// writing the Colt parameter pair.
			if (turnPlayer.StartAction == true) {
				if (turnPlayer.StartWalk == true && turnPlayer.SpeedRunAndWalk <= 0.9f) {	
					PlayerAnimator.SetBool ("StartWalkColt", true);
					PlayerAnimator.SetBool ("StartRunColt", false);
					PlayerAnimator.applyRootMotion = true;
				}

				if (turnPlayer.StartRun == true) {
					if (turnPlayer.SpeedRunAndWalk >= 6) { 
						PlayerAnimator.SetBool ("StartRunColt", true);
						PlayerAnimator.SetBool ("StartWalkColt", false);
						PlayerAnimator.applyRootMotion = false;
					} else {
						PlayerAnimator.SetBool ("StartWalkColt", true);
						PlayerAnimator.SetBool ("StartRunColt", false);
						PlayerAnimator.applyRootMotion = true;
					}
				}

			} else {

				// Only the Colt pair is cleared here; StartWalk and StartRun keep whatever the
				// plain branch last wrote.
				PlayerAnimator.SetBool ("StartWalkColt", false);
				PlayerAnimator.SetBool ("StartRunColt", false);
				PlayerAnimator.applyRootMotion = true;
			}
		}

				// Attack selection runs after locomotion and in both modes. Each block sets its
				// own parameter true and the other eleven false, so exactly one is left on after
				// any matching block. When several flags are true in the same step, the blocks run
				// in order from 1 to 12 and the highest wins: with StartAttack2 and StartAttack5
				// both set, only StartAttack5 ends true. When no flag is set, all twelve
				// parameters are left unchanged, so the last attack stays selected.
				if (turnPlayer.StartAttack1 == true) {
						PlayerAnimator.SetBool ("StartAttack1", true);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", false);

				}

				if (turnPlayer.StartAttack2 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", true); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", false);
				}

				if (turnPlayer.StartAttack3 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", true);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", false);
				}

				if (turnPlayer.StartAttack4 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", true);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", false);;
				}

				if (turnPlayer.StartAttack5 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", true);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", false);;
				}

				if (turnPlayer.StartAttack6 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", true);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", false);;
				}

				if (turnPlayer.StartAttack7 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", true); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", false);;
				}

				if (turnPlayer.StartAttack8 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", true);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", false);

				}

				if (turnPlayer.StartAttack9 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", true);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", false);

				}

				if (turnPlayer.StartAttack10 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", true);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", false);;
				}

				if (turnPlayer.StartAttack11 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", true);
						PlayerAnimator.SetBool ("StartAttack12", false);;
				}

				// This is the last block, so StartAttack12 overrides any lower attack flag set in
				// the same step.
				if (turnPlayer.StartAttack12 == true) {
						PlayerAnimator.SetBool ("StartAttack1", false);
						PlayerAnimator.SetBool ("StartAttack2", false); 
						PlayerAnimator.SetBool ("StartAttack3", false);
						PlayerAnimator.SetBool ("StartAttack4", false);
						PlayerAnimator.SetBool ("StartAttack5", false);
						PlayerAnimator.SetBool ("StartAttack6", false);
						PlayerAnimator.SetBool ("StartAttack7", false); 
						PlayerAnimator.SetBool ("StartAttack8", false);
						PlayerAnimator.SetBool ("StartAttack9", false);
						PlayerAnimator.SetBool ("StartAttack10", false);
						PlayerAnimator.SetBool ("StartAttack11", false);
						PlayerAnimator.SetBool ("StartAttack12", true);
				}
		}
}
