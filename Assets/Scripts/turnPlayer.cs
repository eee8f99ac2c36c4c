/*
 * Turns an on-screen joystick and UI buttons into player movement, jumps, weapon switching and
 * attacks. Each physics step reads the knob offset of this object's RectTransform and either yaws
 * the Player or moves it forward, depending on the static Mobile.LeftAndRightMoveChange. NextGun
 * and BeforeGun keep NumberWepons and six selection flags in step. StartAttackAction reads those
 * flags and PlayerPrefs unlock strings to show one weapon and raise one of its paired static
 * attack flags. FixedUpdate withdraws all attack flags and matching animator parameters once the
 * Animator is in any Attack state, and ties weapon visibility and the camera's near clip plane to
 * StartColtAnimation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class turnPlayer : MonoBehaviour {

    /// <summary>
    /// Lock overlay that NextGun and BeforeGun show when the selected weapon's PlayerPrefs key does
    /// not hold its unlock string, and hide otherwise.
    /// </summary>
    public GameObject LockTools;
    /// <summary>
    /// Replaced in Start by the first object tagged Player, so the Inspector value only matters for
    /// the Animator lookup that runs just before the replacement.
    /// </summary>
    public GameObject Player;
    public Camera PlayerCamera;
    /// <summary>
    /// Degrees added per physics step while turning. It is not scaled by time, so with a 0.02 s
    /// fixed step a held turn is 350 degrees per second.
    /// </summary>
    public static float SpeedTurnPlayer = 7.0f;
    /// <summary>
    /// Forward speed in units per second. StartWalkAction sets 0.9 and StartRunAction sets 6. Being
    /// static, the value is shared by every instance.
    /// </summary>
    public static float SpeedRunAndWalk = 0.9f;
    /// <summary>
    /// Player height recorded at the end of each StartJumpAction call. The next call lifts the
    /// player only if it has not dropped below this value.
    /// </summary>
    public float LastTransform;
    /// <summary>
    /// Animator through which every parameter read and write in this class goes.
    /// </summary>
    public Animator PlayerAnimator1;
    /// <summary>
    /// Filled in Start from the Animator on the Inspector-assigned Player; not read anywhere else
    /// in this class.
    /// </summary>
    public static Animator PlayerAnimator2;
    public GameObject JoyStickIcon;

    /// <summary>
    /// Selected weapon slot: 0 or 6 is bare hands, 1 knife, 2 axe, 3 dynamite, 4 first Colt, 5
    /// second Colt.
    /// </summary>
    float NumberWepons;
    float NumberJump;
    /// <summary>
    /// Attack counter that steps 1 through 6 and then wraps to 0. Values of 3 and up pick the
    /// second animation of the selected weapon's pair.
    /// </summary>
    public float NumberAttack;

    /// <summary>
    /// True while the character is meant to be moving. The walk and run actions set it, and so does
    /// pushing the stick forward. Pulling the stick back or centring it vertically clears it. While
    /// it is true outside the Colt animation, FixedUpdate hides every weapon object.
    /// </summary>
    public static bool StartAction;

    public static bool StartWalk;
    public static bool StartRun;

    public static bool StartJump;

    /// <summary>
    /// Raised by StartAttackAction and cleared by FixedUpdate after one second of accumulated
    /// physics time.
    /// </summary>
    public static bool Attack;

    /// <summary>
    /// Seconds since Attack became true; reset to zero when it reaches one.
    /// </summary>
    float TimeAttacking;

    /// <summary>
    /// Paired attack requests, two per weapon: 1/2 hand, 3/4 knife, 5/6 axe, 7/8 dynamite, 9/10
    /// first Colt, 11/12 second Colt. All twelve are cleared together once the Animator enters any
    /// Attack state.
    /// </summary>
    public static bool StartAttack1;
    public static bool StartAttack2;
    public static bool StartAttack3;
    public static bool StartAttack4;
    public static bool StartAttack5;
    public static bool StartAttack6;
    public static bool StartAttack7;
    public static bool StartAttack8;
    public static bool StartAttack9;
    public static bool StartAttack10;
    public static bool StartAttack11;
    public static bool StartAttack12;

    /// <summary>
    /// Non-static copy of StartJump, refreshed every physics step. Unlike the static field it is
    /// serialized, so it is visible in the Inspector.
    /// </summary>
    public bool StartJumpShow;
    /// <summary>
    /// True only while the stick pushes the player forward. A turn branch or a stop clears it in
    /// the same step.
    /// </summary>
    public static bool StartJumpWithMove;

    /// <summary>
    /// Weapon selection flags. Each branch of NextGun and BeforeGun sets exactly one of the six to
    /// true, and hands start selected.
    /// </summary>
    public bool StartAttackHand = true;
    public bool StartAttackKnif;
    public bool StartAttackAxe;
    public bool StartAttackDynamite;
    public bool StartAttackColt1;
    public bool StartAttackColt2;

    /// <summary>
    /// Weapon objects. Every branch that shows one weapon hides the rest, and the hand weapon shows
    /// both hand objects together.
    /// </summary>
    public GameObject HandLeft;
    public GameObject HandRight;
    public GameObject Knif;
    public GameObject Axe;
    public GameObject Dynamite;
    public GameObject Colt1;
    public GameObject Colt2;

    /// <summary>
    /// Fire requests raised by StartAttackAction when a dynamite or Colt attack goes through. This
    /// class sets them but never clears them.
    /// </summary>
    public static bool startshootDynamite;
    public static bool ShootDynamite;

    public static bool startshootColt1;
    public static bool ShootColt1;

    public static bool startshootColt2;

  // Use this for initialization
  void Start () {
        // Starts in walk mode at 0.9 units per second with StartAction already true.
        StartWalkAction();
        StartWalk = true;
        StartAttackHand = true;
        NumberWepons = 0;
        // Order matters here. The Animator is taken from the Player set in the Inspector, and only
        // then is Player swapped for the tagged object that all later movement and jumps use.
        PlayerAnimator2 = Player.GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player");
    }
	
	/// <summary>
	/// Runs each physics step. It turns or moves from the joystick knob, times out Attack, and
	/// withdraws attack requests. It then syncs weapon visibility and the near clip plane with the
	/// Colt animation flag.
	/// </summary>
	void FixedUpdate () {
        StartJumpShow = StartJump;

        // anchoredPosition is the knob's offset from its anchor, and the two turn checks overlap.
        // For x between -30 and 30 both this left turn and the right turn below run and cancel, so
        // at x = 0 there is no net yaw. At x = -50 only this one runs; at x = 50 only the right
        // one does.
        if (gameObject.GetComponent<RectTransform>().anchoredPosition.x < 30) {
            if (Mobile.LeftAndRightMoveChange == true) {
                Player.transform.Rotate(0, -SpeedTurnPlayer, 0);
            }
            // Any x satisfies at least one of the two turn checks, so this flag is cleared every
            // step before the forward check can set it again.
            StartJumpWithMove = false;
        }

        // Right turn, mirroring the left threshold around the centre.
        if (gameObject.GetComponent<RectTransform>().anchoredPosition.x > -30) {
            if (Mobile.LeftAndRightMoveChange == true)  {
                Player.transform.Rotate(0, SpeedTurnPlayer, 0);
            }
            StartJumpWithMove = false;
        }

        // Forward travel happens only while LeftAndRightMoveChange is false, which is the mode in
        // which the turn branches do not rotate. Translate moves along the player's local forward
        // axis. Inside FixedUpdate, Time.deltaTime is the fixed step, so walking at 0.9 with a
        // 0.02 s step moves 0.018 units per step, and running at 6 moves 0.12.
        if (gameObject.GetComponent<RectTransform>().anchoredPosition.y > 20 && Mobile.LeftAndRightMoveChange == false) {
            Player.transform.Translate(0, 0, SpeedRunAndWalk * Time.deltaTime);
            // Moving forward resets the near clip plane to 0.3 even during the Colt animation. The
            // Colt branch at the end of this same step then puts it back to 0.2.
            PlayerCamera.nearClipPlane = 0.3f;
            StartAction = true;
            StartJumpWithMove = true;
        }

        // Pulling back stops the action without moving the player backward.
        if (gameObject.GetComponent<RectTransform>().anchoredPosition.y < -20 && Mobile.LeftAndRightMoveChange == false) {
            StartAction = false;
            StartJumpWithMove = false;
        }

        // An exactly zero y also stops. Other values strictly between -20 and 20 leave StartAction
        // as the last branch or button set it.
        if (gameObject.GetComponent<RectTransform>().anchoredPosition.y == 0 && Mobile.LeftAndRightMoveChange == false) {
            StartAction = false;
            StartJumpWithMove = false;
        }

        // The animator jump flag is forced off every step while StartJump is false. A jump started
        // by StartJumpAction therefore holds only while StartJump stays true.
        if (StartJump == false) {
            PlayerAnimator1.SetBool("StartJump", false);
        }

        // Attack stays true for one second of accumulated fixed steps, about 50 steps at 0.02 s.
        // After that, both it and the timer reset.
        if (Attack == true) {
            TimeAttacking += 1 * Time.deltaTime;
            if (TimeAttacking >= 1.0f) {
                TimeAttacking = 0;
                Attack = false;
            }
        }

        #region Attack
        // Once layer 0 is in any Attack state, every request is withdrawn: the static flags and
        // the animator bools of the same names. A request is thus consumed as soon as the Animator
        // has acted on it. The twelve checks that follow are identical apart from the state name.
        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack1")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack2")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack3")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack4")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack5")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack6")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack7")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack8")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack9")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack10")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack11")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }

        // Last of the twelve state checks. A new attack would need its own check here, plus a
        // clear of its flag and parameter in every block.
        if (PlayerAnimator1.GetCurrentAnimatorStateInfo(0).IsName("Attack12")) {
            StartAttack1 = false;
            StartAttack2 = false;
            StartAttack3 = false;
            StartAttack4 = false;
            StartAttack5 = false;
            StartAttack6 = false;
            StartAttack7 = false;
            StartAttack8 = false;
            StartAttack9 = false;
            StartAttack10 = false;
            StartAttack11 = false;
            StartAttack12 = false;
            PlayerAnimator1.SetBool("StartAttack1", false);
            PlayerAnimator1.SetBool("StartAttack2", false);
            PlayerAnimator1.SetBool("StartAttack3", false);
            PlayerAnimator1.SetBool("StartAttack4", false);
            PlayerAnimator1.SetBool("StartAttack5", false);
            PlayerAnimator1.SetBool("StartAttack6", false);
            PlayerAnimator1.SetBool("StartAttack7", false);
            PlayerAnimator1.SetBool("StartAttack8", false);
            PlayerAnimator1.SetBool("StartAttack9", false);
            PlayerAnimator1.SetBool("StartAttack10", false);
            PlayerAnimator1.SetBool("StartAttack11", false);
            PlayerAnimator1.SetBool("StartAttack12", false);
        }
        #endregion

        // While moving outside the Colt animation, all weapon objects, bare hands included, are
        // hidden. They reappear on the next StartAttackAction.
        if (PlayerAnimator1.GetBool("StartColtAnimation") == false && StartAction == true) {

                HandLeft.SetActive(false);
                HandRight.SetActive(false);
                Knif.SetActive(false);
                Axe.SetActive(false);
                Dynamite.SetActive(false);
                Colt1.SetActive(false);
                Colt2.SetActive(false);
        }

            // With the Colt animation on, the near clip plane is held at 0.2 instead of 0.3. The
            // selected Colt is shown and everything else hidden on every step, whether or not the
            // player is moving.
            if (PlayerAnimator1.GetBool("StartColtAnimation") == true)
            {
                PlayerCamera.nearClipPlane = 0.2f;

                if (StartAttackColt1)
                {
                    HandLeft.SetActive(false);
                    HandRight.SetActive(false);
                    Knif.SetActive(false);
                    Axe.SetActive(false);
                    Dynamite.SetActive(false);
                    Colt1.SetActive(true);
                    Colt2.SetActive(false);
                }

                if (StartAttackColt2)
                {
                    HandLeft.SetActive(false);
                    HandRight.SetActive(false);
                    Knif.SetActive(false);
                    Axe.SetActive(false);
                    Dynamite.SetActive(false);
                    Colt1.SetActive(false);
                    Colt2.SetActive(true);
                }

            }
       
    }

    /// <summary>
    /// Switches to walking at 0.9 units per second, marks the character as acting, and keeps walk
    /// and run mutually exclusive.
    /// </summary>
    public void StartWalkAction() {
        SpeedRunAndWalk = 0.9f;
        StartAction = true;
        if (StartAction) {
            StartRun = false;
            StartWalk = true;
        }
    }
    /// <summary>
    /// Same as walking, but at 6 units per second and with StartRun set instead of StartWalk.
    /// </summary>
    public void StartRunAction() {
        SpeedRunAndWalk = 6;
        StartAction = true;
        if (StartAction) {
            StartWalk = false;
            StartRun = true;
        }
    }

    /// <summary>
    /// Sets the near clip plane from the Colt animation flag the same way FixedUpdate does and
    /// turns on root motion. It then lifts the player 2 units if a jump is allowed.
    /// </summary>
    public void StartJumpAction() {
        if (PlayerAnimator1.GetBool("StartColtAnimation") == true) {
            PlayerCamera.nearClipPlane = 0.2f;
        }
        else {
            PlayerCamera.nearClipPlane = 0.3f;
        }
        PlayerAnimator1.applyRootMotion = true;

        // The lift happens only while StartJump is true and the player is not below the height
        // recorded on the last call. Example: at y 0 with LastTransform 0, the player is raised to
        // 2 and 2 is recorded. A next call at y 1.5 while falling does not lift and records 1.5.
        if (StartJump) {
            if (Player.transform.position.y >= LastTransform) {

                PlayerAnimator1.SetBool("StartJump", true);
                Player.transform.position += new Vector3(0, 2, 0);
            }  
        }
        // Recorded on every call, after any lift, so the comparison always uses the height left by
        // the previous press.
        LastTransform = Player.transform.position.y;
    }

    /// <summary>
    /// Handles an attack press. It starts the one-second Attack window and advances the counter.
    /// Then, for the selected weapon, it shows that weapon's objects, sets the near clip plane and
    /// raises one of its two attack flags. Every weapon except the hand attacks only if its
    /// PlayerPrefs key holds the matching unlock string; otherwise only Attack and the counter
    /// change.
    /// </summary>
    public void StartAttackAction() {
        Attack = true;
        // From 0 the presses give 1, 2, 3, 4, 5, 6, 0, 1 and so on. The first variant plays for 0,
        // 1 and 2, and the second for 3 through 6.
        NumberAttack++;
        if (NumberAttack > 6) {
            NumberAttack = 0;
        }

        // Bare hands need no unlock check.
        if (StartAttackHand) {
            PlayerCamera.nearClipPlane = 0.3f;
            HandLeft.SetActive(true);
            HandRight.SetActive(true);
            Knif.SetActive(false);
            Axe.SetActive(false);
            Dynamite.SetActive(false);
            Colt1.SetActive(false);
            Colt2.SetActive(false);
            // Picks the variant from the counter. Every weapon uses the same threshold of 3 or
            // more.
            if (NumberAttack >= 3) {
                StartAttack1 = false;
                StartAttack2 = true;
            }
            else {
                StartAttack1 = true;
                StartAttack2 = false;
            }
        }

        // The knife uses attacks 3 and 4 once the KnifeToolSave key holds KnifeTool.
        if (StartAttackKnif && PlayerPrefs.GetString("KnifeToolSave") == "KnifeTool") {
            PlayerCamera.nearClipPlane = 0.3f;
            HandLeft.SetActive(false);
            HandRight.SetActive(false);
            Knif.SetActive(true);
            Axe.SetActive(false);
            Dynamite.SetActive(false);
            Colt1.SetActive(false);
            Colt2.SetActive(false);
            if (NumberAttack >= 3) {
                StartAttack3 = false;
                StartAttack4 = true;
            }
            else {
                StartAttack3 = true;
                StartAttack4 = false;
            }
        }

        // The axe uses attacks 5 and 6 once AxeToolSave holds AxeTool.
        if (StartAttackAxe && PlayerPrefs.GetString("AxeToolSave") == "AxeTool") {
            PlayerCamera.nearClipPlane = 0.3f;
            HandLeft.SetActive(false);
            HandRight.SetActive(false);
            Knif.SetActive(false);
            Axe.SetActive(true);
            Dynamite.SetActive(false);
            Colt1.SetActive(false);
            Colt2.SetActive(false);
            if (NumberAttack >= 3) {
                StartAttack5 = false;
                StartAttack6 = true;
            }
            else {
                StartAttack5 = true;
                StartAttack6 = false;
            }
        }
        
         // Dynamite raises both dynamite fire flags on either variant.
         if (StartAttackDynamite && PlayerPrefs.GetString("DynamiteToolSave") == "DynamiteTool") {
            PlayerCamera.nearClipPlane = 0.3f;
            HandLeft.SetActive(false);
            HandRight.SetActive(false);
            Knif.SetActive(false);
            Axe.SetActive(false);
            Dynamite.SetActive(true);
            Colt1.SetActive(false);
            Colt2.SetActive(false);
            if (NumberAttack >= 3) {
                StartAttack7 = false;
                StartAttack8 = true;
                ShootDynamite = true;
                startshootDynamite = true;
            }
            else {
                StartAttack7 = true;
                StartAttack8 = false;
                ShootDynamite = true;
                startshootDynamite = true;
            }
        }

        // Colt attacks use the 0.2 near clip plane, matching FixedUpdate's Colt branch. The first
        // Colt raises both of its fire flags on either variant.
        if (StartAttackColt1 && PlayerPrefs.GetString("Colt1ToolSave") == "Colt1Tool") {
            PlayerCamera.nearClipPlane = 0.2f;
            HandLeft.SetActive(false);
            HandRight.SetActive(false);
            Knif.SetActive(false);
            Axe.SetActive(false);
            Dynamite.SetActive(false);
            Colt1.SetActive(true);
            Colt2.SetActive(false);
            if (NumberAttack >= 3) {
                StartAttack9 = false;
                StartAttack10 = true;
                startshootColt1 = true;
                ShootColt1 = true;
            }
            else {
                StartAttack9 = true;
                StartAttack10 = false;
                startshootColt1 = true;
                ShootColt1 = true;
            }
        }

        // The second Colt raises only startshootColt2, since it has no paired Shoot flag.
        if (StartAttackColt2 && PlayerPrefs.GetString("Colt2ToolSave") == "Colt2Tool") {
            PlayerCamera.nearClipPlane = 0.2f;
            HandLeft.SetActive(false);
            HandRight.SetActive(false);
            Knif.SetActive(false);
            Axe.SetActive(false);
            Dynamite.SetActive(false);
            Colt1.SetActive(false);
            Colt2.SetActive(true);
            if (NumberAttack >= 3) {
                StartAttack11 = false;
                StartAttack12 = true;
                startshootColt2 = true;
            }
            else {
                StartAttack11 = true;
                StartAttack12 = false;
                startshootColt2 = true;
            }
        }
    }

    /// <summary>
    /// Selects the next weapon in the order knife, axe, dynamite, first Colt, second Colt, hand.
    /// Each branch sets all six selection flags so exactly one is true, and turns
    /// StartColtAnimation on only for the Colts. It also shows LockTools when that weapon's
    /// PlayerPrefs key lacks its unlock string.
    /// </summary>
    public void NextGun() {

        NumberWepons++;
        // Slot 6 resets the index to 0, so this wrap fires only when BeforeGun has left it at 6.
        // In that case 6 becomes 7 and wraps to 1, the knife.
        if (NumberWepons > 6) {
            NumberWepons -= 6;
        }

        if (NumberWepons == 1) {
            PlayerAnimator1.SetBool("StartColtAnimation", false);        
            StartAttackHand = false;
            StartAttackKnif = true;
            StartAttackAxe = false;
            StartAttackDynamite = false;
            StartAttackColt1 = false;
            StartAttackColt2 = false;
            if (PlayerPrefs.GetString("KnifeToolSave") == "KnifeTool")
            {
                LockTools.SetActive(false);
            }
            else
            {
                LockTools.SetActive(true);
            }
        }

        // Axe slot, unlocked by AxeTool under AxeToolSave.
        if (NumberWepons == 2) {
            PlayerAnimator1.SetBool("StartColtAnimation", false);
            StartAttackKnif = false;
            StartAttackAxe = true;
            StartAttackHand = false;
            StartAttackDynamite = false;
            StartAttackColt1 = false;
            StartAttackColt2 = false;
            if (PlayerPrefs.GetString("AxeToolSave") == "AxeTool")
            {
                LockTools.SetActive(false);
            }
            else
            {
                LockTools.SetActive(true);
            }
        }

        if (NumberWepons == 3) {
            PlayerAnimator1.SetBool("StartColtAnimation", false);
            StartAttackAxe = false;
            StartAttackDynamite = true;
            StartAttackHand = false;
            StartAttackKnif = false;
            StartAttackColt1 = false;
            StartAttackColt2 = false;
            if (PlayerPrefs.GetString("DynamiteToolSave") == "DynamiteTool")
            {
                LockTools.SetActive(false);
            }
            else
            {
                LockTools.SetActive(true);
            }
        }

        // Slots 4 and 5 are the only ones that turn StartColtAnimation on. FixedUpdate uses that
        // flag to keep the Colt visible and the near clip plane at 0.2.
        if (NumberWepons == 4) {
            PlayerAnimator1.SetBool("StartColtAnimation", true);
            StartAttackDynamite = false;
            StartAttackColt1 = true;
            StartAttackHand = false;
            StartAttackKnif = false;
            StartAttackAxe = false;
            StartAttackColt2 = false;
            if (PlayerPrefs.GetString("Colt1ToolSave") == "Colt1Tool")
            {
                LockTools.SetActive(false);
            }
            else
            {
                LockTools.SetActive(true);
            }
        }

        if (NumberWepons == 5) {
            PlayerAnimator1.SetBool("StartColtAnimation", true);
            StartAttackColt1 = false;
            StartAttackColt2 = true;
            StartAttackHand = false;
            StartAttackKnif = false;
            StartAttackAxe = false;
            StartAttackDynamite = false;
            if (PlayerPrefs.GetString("Colt2ToolSave") == "Colt2Tool")
            {
                LockTools.SetActive(false);
            }
            else
            {
                LockTools.SetActive(true);
            }
        }

        // Back to bare hands, which are never locked. The index returns to 0, so the next press
        // gives 1.
        if (NumberWepons == 6) {
            PlayerAnimator1.SetBool("StartColtAnimation", false);
            StartAttackColt2 = false;
            StartAttackHand = true;
            StartAttackKnif = false;
            StartAttackAxe = false;
            StartAttackDynamite = false;
            StartAttackColt1 = false;
            NumberWepons = 0;
            LockTools.SetActive(false);
        }
    }

    /// <summary>
    /// Mirror of NextGun that steps backward through the same six slots. Unlike NextGun, it leaves
    /// the hand slot at 6 rather than 0.
    /// </summary>
    public void BeforeGun() {
        NumberWepons--;
        // Zero or below wraps up by 6. From the hand at 0 the index goes to -1 and then 5, the
        // second Colt; from the knife at 1 it goes to 0 and then 6, the hand.
        if (NumberWepons <= 0) {
            NumberWepons += 6;
        }

        // Slots 1 to 5 have the same effects as in NextGun.
        if (NumberWepons == 1) {
            PlayerAnimator1.SetBool("StartColtAnimation", false);
            StartAttackHand = false;
            StartAttackKnif = true;
            StartAttackAxe = false;
            StartAttackDynamite = false;
            StartAttackColt1 = false;
            StartAttackColt2 = false;
            if (PlayerPrefs.GetString("KnifeToolSave") == "KnifeTool")
            {
                LockTools.SetActive(false);
            }
            else
            {
                LockTools.SetActive(true);
            }
        }

        if (NumberWepons == 2) {
            PlayerAnimator1.SetBool("StartColtAnimation", false);
            StartAttackKnif = false;
            StartAttackAxe = true;
            StartAttackHand = false;
            StartAttackDynamite = false;
            StartAttackColt1 = false;
            StartAttackColt2 = false;
            if (PlayerPrefs.GetString("AxeToolSave") == "AxeTool")
            {
                LockTools.SetActive(false);
            }
            else
            {
                LockTools.SetActive(true);
            }
        }

        if (NumberWepons == 3) {
            PlayerAnimator1.SetBool("StartColtAnimation", false);
            StartAttackAxe = false;
            StartAttackDynamite = true;
            StartAttackHand = false;
            StartAttackKnif = false;
            StartAttackColt1 = false;
            StartAttackColt2 = false;
            if (PlayerPrefs.GetString("DynamiteToolSave") == "DynamiteTool")
            {
                LockTools.SetActive(false);
            }
            else
            {
                LockTools.SetActive(true);
            }
        }

        if (NumberWepons == 4) {
            PlayerAnimator1.SetBool("StartColtAnimation", true);
            StartAttackDynamite = false;
            StartAttackColt1 = true;
            StartAttackHand = false;
            StartAttackKnif = false;
            StartAttackAxe = false;
            StartAttackColt2 = false;
            if (PlayerPrefs.GetString("Colt1ToolSave") == "Colt1Tool")
            {
                LockTools.SetActive(false);
            }
            else
            {
                LockTools.SetActive(true);
            }
        }

        if (NumberWepons == 5) {
            PlayerAnimator1.SetBool("StartColtAnimation", true);
            StartAttackColt1 = false;
            StartAttackColt2 = true;
            StartAttackHand = false;
            StartAttackKnif = false;
            StartAttackAxe = false;
            StartAttackDynamite = false;
            if (PlayerPrefs.GetString("Colt2ToolSave") == "Colt2Tool")
            {
                LockTools.SetActive(false);
            }
            else
            {
                LockTools.SetActive(true);
            }
        }

        // Hand slot. NumberWepons stays 6 here, which NextGun turns into 1 by wrapping 7.
        if (NumberWepons == 6) {
            PlayerAnimator1.SetBool("StartColtAnimation", false);
            StartAttackColt2 = false;
            StartAttackHand = true;
            StartAttackKnif = false;
            StartAttackAxe = false;
            StartAttackDynamite = false;
            StartAttackColt1 = false;
            LockTools.SetActive(false);
        }

    }

    /// <summary>
    /// Instant quarter turn about the player's local up axis. Rotate takes degrees in the object's
    /// own space by default.
    /// </summary>
    public void Turn90Right() {
        Player.transform.Rotate(0,90,0);
    }
    public void Turn90Left() {
        Player.transform.Rotate(0, -90 , 0);
    }

    /// <summary>
    /// Instant half turn to face the opposite way.
    /// </summary>
    public void Turn180() {
        Player.transform.Rotate(0, 180, 0);
    }

}
