/*
 * Plays the player's controls through simulated pointer events, knob positions and button calls,
 * and checks position, heading, the static flags on turnPlayer and the bools on its Animator.
 * PlayerTest loads a level, empties the record of loaded levels and joins the player, camera and
 * both joysticks. MovingTests cover the joysticks and buttons, and WeaponTests cover weapon
 * choice, attacks and the animator script. Most flags under test are static, so GameTest restoring
 * statics before each test keeps the tests apart.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player as the scenes join it: the player body with its animator, its camera, the move joystick
// whose knob carries turnPlayer, and the turn joystick whose knob carries RotationJoystick.
public abstract class PlayerTest : GameTest
{
    protected readonly GameObject Player;
    protected readonly Animator Animator;
    protected readonly Camera PlayerCamera;
    protected readonly joystick MoveJoystick;
    protected readonly turnPlayer Controls;
    protected readonly GameObject TurnKnob;

    protected PlayerTest() : this("City")
    {
    }

    protected PlayerTest(string level)
    {
        Host.LoadLevel(level);
        // Clearing after the load leaves LoadedLevels holding only levels the scripts load during
        // the test.
        LoadedLevels.Clear();
        Player = Make("Player", "Player");
        Animator = Player.AddComponent<Animator>();
        PlayerCamera = Add<Camera>("Player Camera");
        MoveJoystick = Joystick("Move Joystick", new Vector2(100, 100));
        // turnPlayer sits on the move knob, so Controls.gameObject is that knob, and SetKnob on it
        // stands for a held move joystick.
        Controls = MoveJoystick.transform.GetChild(0).gameObject.AddComponent<turnPlayer>();
        Controls.Player = Player;
        Controls.PlayerCamera = PlayerCamera;
        Controls.PlayerAnimator1 = Animator;
        Controls.LockTools = Make("Lock Tools");
        Controls.HandLeft = Make("Hand Left", active: false);
        Controls.HandRight = Make("Hand Right", active: false);
        Controls.Knif = Make("Knife", active: false);
        Controls.Axe = Make("Axe", active: false);
        Controls.Dynamite = Make("Dynamite", active: false);
        Controls.Colt1 = Make("Colt 1", active: false);
        Controls.Colt2 = Make("Colt 2", active: false);
        TurnKnob = Joystick("Turn Joystick", new Vector2(1000, 100)).transform.GetChild(0).gameObject;
        var rotation = TurnKnob.AddComponent<RotationJoystick>();
        rotation.PlayerCamera = PlayerCamera;
    }

    // A joystick: a 200 x 200 background anchored at its bottom-left corner, with its knob as child.
    protected static joystick Joystick(string name, Vector2 corner)
    {
        // With the pivot at the bottom-left corner, the move joystick placed at (100, 100) has its
        // centre at (200, 200). The knob is the first child, which the constructor takes with
        // GetChild(0).
        var background = new GameObject(name, typeof(RectTransform), typeof(Image));
        var rect = (RectTransform)background.transform;
        rect.position = corner;
        rect.pivot = Vector2.zero;
        rect.sizeDelta = new Vector2(200, 200);
        new GameObject(name + " Knob", typeof(RectTransform), typeof(Image)).transform.SetParent(rect);
        return background.AddComponent<joystick>();
    }

    protected static Vector2 Knob(GameObject knob) { return ((RectTransform)knob.transform).anchoredPosition; }

    protected static void SetKnob(GameObject knob, float x, float y) { ((RectTransform)knob.transform).anchoredPosition = new Vector2(x, y); }
}

public class MovingTests : PlayerTest
{
    [Fact]
    public void TheMoveJoystickMovesThePlayerForwardAndTheTurnJoystickTurnsIt()
    {
        turnPlayer.SpeedTurnPlayer = 4;
        Frames(1);

        Host.Drag(MoveJoystick.gameObject, new Vector2(200, 300));
        Frames(10);
        // The drag at (200, 300) is 100 above the centre, a full forward input. Ten frames at
        // speed 0.9 and 0.02 s give z = 0.18.
        Assert.Equal(new Vector3(0, 0, 10 * 0.9f * 0.02f), Player.transform.position);
        Assert.Equal(0, Heading(Player), 3);
        Assert.True(turnPlayer.StartAction);

        Host.PointerUp(MoveJoystick.gameObject, new Vector2(200, 300));
        Frames(1);
        Assert.False(turnPlayer.StartAction);

        SetKnob(TurnKnob, 60, 0);
        Frames(5);
        // With SpeedTurnPlayer 4, five frames with the knob at x 60 give 20 degrees, 4 a frame.
        // The opposite knob turns the player back to 0.
        Assert.Equal(20, Heading(Player), 3);
        SetKnob(TurnKnob, -60, 0);
        Frames(5);
        Assert.Equal(0, Heading(Player), 3);

        SetKnob(TurnKnob, 0, 0);
        SetKnob(Controls.gameObject, 0, -60);
        Frames(1);
        Assert.False(turnPlayer.StartAction);
    }

    [Fact]
    public void SwappedControlsMoveWithTheTurnJoystickAndTurnWithTheMoveJoystick()
    {
        // With this flag the roles swap. The sideways move knob turns 20 degrees in five frames,
        // and the forward turn knob moves the player about 5 × 0.9 × 0.02 = 0.09, above the 0.08
        // checked.
        Mobile.LeftAndRightMoveChange = true;
        turnPlayer.SpeedTurnPlayer = 4;
        Frames(1);

        SetKnob(Controls.gameObject, 60, 0);
        SetKnob(TurnKnob, 0, 60);
        Frames(5);
        Assert.Equal(20, Heading(Player), 3);
        Assert.True(Player.transform.position.magnitude > 0.08f);
        Assert.True(turnPlayer.StartAction);

        SetKnob(TurnKnob, 0, -60);
        Frames(1);
        Assert.False(turnPlayer.StartAction);
    }

    [Fact]
    public void ButtonsSetWalkAndRunJumpOnlyFromTheGroundAndTurnByRightAngles()
    {
        Frames(1);
        Controls.StartRunAction();
        Assert.Equal(6, turnPlayer.SpeedRunAndWalk);
        Assert.True(turnPlayer.StartRun);
        Controls.StartWalkAction();
        Assert.Equal(0.9f, turnPlayer.SpeedRunAndWalk);
        Assert.True(turnPlayer.StartWalk);

        // StartJump is set by hand for being on the ground. False leaves y at 0, and true raises
        // the player to y 2 and sets the animator's StartJump.
        turnPlayer.StartJump = false;
        Controls.StartJumpAction();
        Assert.Equal(0, Player.transform.position.y);

        turnPlayer.StartJump = true;
        Controls.StartJumpAction();
        Assert.Equal(2, Player.transform.position.y);
        Assert.True(Animator.GetBool("StartJump"));

        Player.transform.position = new Vector3(0, 1, 0);
        // From y 1 a jump does not raise the player any further.
        Controls.StartJumpAction();
        Assert.Equal(1, Player.transform.position.y);

        Controls.Turn90Right();
        Assert.Equal(90, Heading(Player), 3);
        Controls.Turn180();
        Assert.Equal(-90, Heading(Player), 3);
        Controls.Turn90Left();
        // 90 right and then 180 more gives 270, read as -90. Another 90 left gives 180, which
        // Atan2 may report as -180, hence Math.Abs.
        Assert.Equal(180, Math.Abs(Heading(Player)), 3);
    }

    [Fact]
    public void TheJoystickFollowsTheDragWithinItsRimAndGoesBackOnRelease()
    {
        Frames(1);
        Host.PointerDown(MoveJoystick.gameObject, new Vector2(250, 200));
        // The press at (250, 200) is 50 right of the centre, half of the 100 radius. So the input
        // is 0.5 and the knob moves 0.5 × 200 / 3.
        Assert.Equal(new Vector3(0.5f, 0, 0), MoveJoystick.inputdirection);
        Assert.Equal(new Vector2(100 / 3f, 0), Knob(Controls.gameObject));

        Host.Drag(MoveJoystick.gameObject, new Vector2(900, 900));
        Assert.Equal(1, MoveJoystick.inputdirection.magnitude, 4);
        // A drag far outside the rim is cut to input length 1 and a knob distance of 200 / 3.
        Assert.Equal(200 / 3f, Knob(Controls.gameObject).magnitude, 3);

        Host.PointerUp(MoveJoystick.gameObject, new Vector2(900, 900));
        Assert.Equal(Vector3.zero, MoveJoystick.inputdirection);
        Assert.Equal(Vector2.zero, Knob(Controls.gameObject));
    }
}

public class WeaponTests : PlayerTest
{
    [Fact]
    public void WeaponsCycleBothWaysAndTheLockShowsForToolsNotOwned()
    {
        PlayerPrefs.SetString("AxeToolSave", "AxeTool");
        Frames(1);
        string[] expected = { "Knif", "Axe", "Dynamite", "Colt1", "Colt2", "Hand" };
        // The cycle starts on Hand, so six NextGun calls pass every tool and return to it. Only
        // the Axe, owned through AxeToolSave, and the Hand show no lock, and only the two Colts
        // set StartColtAnimation.
        bool[] locked = { true, false, true, true, true, false };
        for (int i = 0; i < 6; i++)
        {
            Controls.NextGun();
            Assert.Equal(expected[i], Selected());
            Assert.Equal(locked[i], Controls.LockTools.activeSelf);
            Assert.Equal(i == 3 || i == 4, Animator.GetBool("StartColtAnimation"));
        }
        Controls.BeforeGun();
        Assert.Equal("Colt2", Selected());
        // From Hand, BeforeGun gives Colt2, then Colt1, Dynamite and Axe.
        Controls.BeforeGun();
        Controls.BeforeGun();
        Controls.BeforeGun();
        Assert.Equal("Axe", Selected());
    }

    string Selected()
    {
        // Assert.Single requires exactly one attack flag to be on, so two tools selected at once
        // end the test here.
        var flags = new[] { Controls.StartAttackKnif, Controls.StartAttackAxe, Controls.StartAttackDynamite, Controls.StartAttackColt1, Controls.StartAttackColt2, Controls.StartAttackHand };
        string[] names = { "Knif", "Axe", "Dynamite", "Colt1", "Colt2", "Hand" };
        Assert.Single(flags, true);
        return names[Array.IndexOf(flags, true)];
    }

    [Fact]
    public void AnOwnedKnifeAttacksWithItsTwoMovesUntilTheAnimatorPlaysThem()
    {
        PlayerPrefs.SetString("KnifeToolSave", "KnifeTool");
        Frames(1);
        Controls.NextGun();
        Controls.StartAttackAction();
        Assert.True(Controls.Knif.activeSelf);
        Assert.False(Controls.HandLeft.activeSelf);
        Assert.True(turnPlayer.StartAttack3);
        Assert.False(turnPlayer.StartAttack4);
        Assert.True(turnPlayer.Attack);

        Controls.StartAttackAction();
        Controls.StartAttackAction();
        Assert.True(turnPlayer.StartAttack4);
        Assert.False(turnPlayer.StartAttack3);

        // StartAttack4 stays on through frames until the Animator plays the Attack4 state. The
        // next frame then clears both the static flag and the animator bool.
        Frames(1);
        Assert.True(turnPlayer.StartAttack4);
        Animator.Play("Attack4");
        Frames(1);
        Assert.False(turnPlayer.StartAttack4);
        Assert.False(Animator.GetBool("StartAttack4"));

        // Attack is still on 48 frames (0.96 s) after the presses and off by 51 frames (1.02 s).
        Frames(46);
        Assert.True(turnPlayer.Attack);
        Frames(3);
        Assert.False(turnPlayer.Attack);
    }

    [Fact]
    public void ToolsNotOwnedDoNotAttackAndColtsAndDynamiteShoot()
    {
        Frames(1);
        Controls.NextGun();
        Controls.NextGun();
        // Two NextGun calls select the Axe, which this test never marks as owned, so the attack
        // shows nothing.
        Controls.StartAttackAction();
        Assert.False(Controls.Axe.activeSelf);
        Assert.False(turnPlayer.StartAttack5 || turnPlayer.StartAttack6);

        // Ownership set after the first frame still takes effect, so it is read when attacking,
        // not only at start.
        PlayerPrefs.SetString("DynamiteToolSave", "DynamiteTool");
        PlayerPrefs.SetString("Colt1ToolSave", "Colt1Tool");
        Controls.NextGun();
        Controls.StartAttackAction();
        Assert.True(Controls.Dynamite.activeSelf);
        Assert.True(turnPlayer.ShootDynamite && turnPlayer.startshootDynamite);
        Controls.NextGun();
        Controls.StartAttackAction();
        Assert.True(Controls.Colt1.activeSelf);
        Assert.True(turnPlayer.ShootColt1 && turnPlayer.startshootColt1);
        Assert.Equal(0.2f, PlayerCamera.nearClipPlane);
    }

    [Fact]
    public void ThePlayerAnimatorFollowsWalkingRunningColtsAndAttacksAndPlayTimeGrows()
    {
        var controller = Player.AddComponent<PlayerControllerManager>();
        controller.PlayerAnimator = Animator;
        Frames(1);
        SetKnob(Controls.gameObject, 0, 60);
        Frames(2);
        Assert.True(Animator.GetBool("StartWalk"));
        Assert.False(Animator.GetBool("StartRun"));

        Controls.StartRunAction();
        Frames(1);
        Assert.True(Animator.GetBool("StartRun"));
        Assert.False(Animator.GetBool("StartWalk"));
        Assert.False(Animator.applyRootMotion);

        Controls.NextGun();
        Controls.NextGun();
        // Four NextGun calls from Hand select Colt1, and running with it sets StartRunColt.
        Controls.NextGun();
        Controls.NextGun();
        Frames(1);
        Assert.True(Animator.GetBool("StartRunColt"));

        SetKnob(Controls.gameObject, 0, 0);
        Frames(2);
        Assert.False(Animator.GetBool("StartRunColt"));
        Assert.False(Animator.GetBool("StartWalkColt"));

        turnPlayer.StartAttack9 = true;
        Frames(1);
        Assert.True(Animator.GetBool("StartAttack9"));
        Assert.False(Animator.GetBool("StartAttack1"));
        // Eight frames of 0.02 s have run since the start (1 + 2 + 1 + 1 + 2 + 1), and
        // TimePlaySave is expected to hold their sum.
        Assert.Equal(8 * 0.02f, PlayerPrefs.GetFloat("TimePlaySave"), 4);
    }
}
