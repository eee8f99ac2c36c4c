/*
 * Checks the scripts that react to the player's surroundings: health and death, walls, ground and
 * gravity, level objects, cars, the steering wheel, footstep sounds and two cameras. Each test
 * joins one script to the PlayerTest player, or builds its own object. It then feeds contacts,
 * axes or touches through Host and reads results from static fields, PlayerPrefs, Physics.gravity
 * and which objects are active. CameraTests derive from GameTest because they need no player.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HealthTests : PlayerTest
{
    readonly GameObject deadPanel;
    readonly PlayerHealth health;

    public HealthTests() : base("Prison")
    {
        deadPanel = Make("You Are Dead Panel", "You Are Dead");
        PlayerCamera.gameObject.AddComponent<CameraFilterPack_Vision_Blood>();
        PlayerCamera.gameObject.AddComponent<CameraFilterPack_AAA_Blood>();
        health = Player.AddComponent<PlayerHealth>();
        health.PlayerCamera = PlayerCamera.gameObject;
    }

    bool HitFilter { get { return PlayerCamera.GetComponent<CameraFilterPack_AAA_Blood>().enabled; } }
    bool DeadFilter { get { return PlayerCamera.GetComponent<CameraFilterPack_Vision_Blood>().enabled; } }

    [Fact]
    public void EnemiesShowTheHitFilterLowHealthTheDeadFilterAndDeathIsCountedOnceAndReloadsTheLevel()
    {
        PlayerPrefs.SetFloat("MoneySave", 100);
        Frames(1);
        Assert.False(deadPanel.activeSelf);
        Assert.False(HitFilter || DeadFilter);
        Assert.Equal(1000, PlayerHealth.Health);

        GameObject enemy = Make("Zombie", "Enemy");
        // The hit filter follows contact with Enemy-tagged objects. It is on while touching the
        // Zombie, off on leaving, and left off by a Wall.
        Host.Collide(Player, enemy, Contact.Enter);
        Assert.True(HitFilter);
        Host.Collide(Player, enemy, Contact.Exit);
        Assert.False(HitFilter);
        Host.Collide(Player, Make("Wall", "Wall"), Contact.Enter);
        Assert.False(HitFilter);

        PlayerHealth.Health = 20;
        // Health 20 brings up the dead filter but not death, so no level is loaded.
        Frames(1);
        Assert.True(DeadFilter);
        Assert.Empty(LoadedLevels);

        PlayerHealth.Health = -5;
        // With SceneBuilder cleared, the reload is checked through Application.loadedLevelName and
        // the Player's destruction instead of LoadedLevels.
        Host.SceneBuilder = null;
        Frames(1);
        Assert.True(deadPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("DeathSave"));
        // The death costs between 1 and 4 of the 100 money.
        Assert.InRange(PlayerPrefs.GetFloat("MoneySave"), 96, 99);
        Assert.Equal("Prison", Application.loadedLevelName);
        // Player == null uses UnityEngine.Object equality, which is true once the object has been
        // destroyed.
        Assert.True(Player == null);
    }

    [Fact]
    public void FallingOutOfTheWorldKills()
    {
        Frames(1);
        Player.transform.position = new Vector3(0, -301, 0);
        // Below y -300, one frame sets Health to 0, and the next frame handles the death:
        // DeathSave is 1 and Prison is loaded again.
        Frames(1);
        Assert.Equal(0, PlayerHealth.Health);
        Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("DeathSave"));
        Assert.Equal(new[] { "Prison" }, LoadedLevels);
    }
}

public class PlayerWorldTests : PlayerTest
{
    [Fact]
    public void WallsSlowThePlayerAndLeavingGivesBackTheWalkOrRunSpeed()
    {
        Player.AddComponent<PlayerManager>();
        GameObject wall = Make("Wall", "Wall");
        Frames(1);
        Controls.StartRunAction();
        // Running gives 6, the wall cuts it to 0.1, and leaving restores 6. After walking, the
        // same wall restores 0.9, so the speed given back follows the last run or walk choice.
        Host.Trigger(Player, wall, Contact.Enter);
        Assert.Equal(0.1f, turnPlayer.SpeedRunAndWalk);
        Host.Trigger(Player, wall, Contact.Exit);
        Assert.Equal(6, turnPlayer.SpeedRunAndWalk);

        Controls.StartWalkAction();
        Host.Trigger(Player, wall, Contact.Stay);
        Assert.Equal(0.1f, turnPlayer.SpeedRunAndWalk);
        Host.Trigger(Player, wall, Contact.Exit);
        Assert.Equal(0.9f, turnPlayer.SpeedRunAndWalk);
    }

    [Fact]
    public void TheGroundAllowsJumpsLeavingItPullsDownAndLanaPullsUp()
    {
        Player.AddComponent<Gravity>();
        GameObject ground = Make("Ground");
        Frames(1);
        Animator.SetBool("StartJump", true);
        Host.Collide(Player, ground, Contact.Stay);
        Frames(1);
        Assert.True(turnPlayer.StartJump);
        Assert.False(Animator.GetBool("StartJump"));

        Host.Collide(Player, ground, Contact.Exit);
        // Leaving the ground sets the shared Physics.gravity at once, and the next frame clears
        // StartJump. GravityLana leaving sets the opposite sign.
        Assert.Equal(new Vector3(0, -300, 0), Physics.gravity);
        Frames(1);
        Assert.False(turnPlayer.StartJump);

        GameObject lana = Make("Lana");
        lana.AddComponent<GravityLana>();
        Host.Collide(lana, ground, Contact.Exit);
        Assert.Equal(new Vector3(0, 300, 0), Physics.gravity);
    }

    [Fact]
    public void LevelObjectsRaiseTheirWarningOnlyOnTheirOwnLevel()
    {
        Player.AddComponent<Gravity>();
        PlayerPrefs.SetInt("LevelSave", 4);
        // With LevelSave 4, a Level 6 object leaves its warning off, while a Level 4 object raises
        // its own. After LevelSave becomes 6, the Level 6 warning rises.
        Host.Trigger(Player, Make("Statue", "Level 6 Objects"), Contact.Stay);
        Assert.False(Gravity.Level6ObjectsWarning);
        Host.Trigger(Player, Make("Train", "Level 4 Objects"), Contact.Stay);
        Assert.True(Gravity.Level4ObjectsWarning);
        PlayerPrefs.SetInt("LevelSave", 6);
        Host.Trigger(Player, Make("Statue", "Level 6 Objects"), Contact.Stay);
        Assert.True(Gravity.Level6ObjectsWarning);
    }

    [Fact]
    public void TouchingACarShowsTheEnterButton()
    {
        var system = Player.AddComponent<PlayerOtherSystemManager>();
        system.CarEnterButtom = Make("Car Enter Button");
        GameObject car = Make("Car", "Car");
        Frames(1);
        Assert.False(system.CarEnterButtom.activeSelf);
        Host.Collide(Player, car, Contact.Enter);
        Assert.True(system.CarEnterButtom.activeSelf);
        Host.Collide(Player, car, Contact.Exit);
        Assert.False(system.CarEnterButtom.activeSelf);
    }

    [Fact]
    public void TheWheelTurnsWithTheSliderAndTurnsTheMovingCar()
    {
        var wheel = new GameObject("Steering Wheel", typeof(RectTransform)).AddComponent<SteeringWheelSensor>();
        wheel.SliderSensor = Add<Slider>("Slider");
        GameObject car = Make("Car", "Car");
        CarMotor.TurnSpeedOtherScript = 2;
        wheel.SliderSensor.value = 30;
        // CarMotor.SpeedOtherScript still has its starting value, and the car does not turn,
        // though the wheel already shows the slider's 30 degrees about z.
        Frames(1);
        Assert.Equal(0, Heading(car), 3);
        Vector3 right = wheel.transform.right;
        Assert.Equal(30, System.Math.Atan2(right.y, right.x) * 180 / System.Math.PI, 2);

        CarMotor.SpeedOtherScript = -3;
        Frames(1);
        // At speed -3, one frame with slider 30 turns the car to -2. Slider -25 for two frames
        // gives -2 + 2 × 2 = 2, a step of 2 degrees a frame. A value of 10 then leaves the heading
        // at 2.
        Assert.Equal(-2, Heading(car), 3);
        wheel.SliderSensor.value = -25;
        Frames(2);
        Assert.Equal(2, Heading(car), 3);
        right = wheel.transform.right;
        Assert.Equal(-25, System.Math.Atan2(right.y, right.x) * 180 / System.Math.PI, 2);
        wheel.SliderSensor.value = 10;
        Frames(1);
        Assert.Equal(2, Heading(car), 3);
    }
}

public class FootstepTests : PlayerTest
{
    public FootstepTests() : base("Metro")
    {
    }

    [Fact]
    public void TheLevelsWalkOrRunSoundPlaysWhileMovingAndAllAreOffStanding()
    {
        var sounds = Player.AddComponent<SoundCharacterManager>();
        GameObject[] all =
        {
            sounds.WalkCity = Make("Walk City"), sounds.RunCity = Make("Run City"),
            sounds.WalkHospital = Make("Walk Hospital"), sounds.RunHospital = Make("Run Hospital"),
            sounds.WalkOntherTheWorld = Make("Walk Other World"), sounds.RunOntherTheWorld = Make("Run Other World"),
            sounds.WalkPrison = Make("Walk Prison"), sounds.RunPrison = Make("Run Prison"),
            sounds.WalkMetro = Make("Walk Metro"), sounds.RunMetro = Make("Run Metro"),
        };
        Frames(2);
        Assert.All(all, g => Assert.False(g.activeSelf));

        SetKnob(Controls.gameObject, 0, 60);
        Frames(2);
        // Walking with the knob forward in Metro leaves only WalkMetro active of the ten objects.
        // Running switches to RunMetro alone.
        Assert.Equal(new[] { sounds.WalkMetro }, System.Array.FindAll(all, g => g.activeSelf));

        Controls.StartRunAction();
        Frames(1);
        Assert.Equal(new[] { sounds.RunMetro }, System.Array.FindAll(all, g => g.activeSelf));

        SetKnob(Controls.gameObject, 0, 0);
        Frames(2);
        Assert.All(all, g => Assert.False(g.activeSelf));
    }
}

public class CameraTests : GameTest
{
    [Fact]
    public void ADragOnTheRightHalfOfTheScreenTurnsTheCamera()
    {
        var camera = Add<CameraRotationTouch>("Camera");
        Host.SetTouches(new Touch { position = new Vector2(900, 300), phase = TouchPhase.Began });
        Frames(1);
        Host.SetTouches(new Touch { position = new Vector2(1028, 300), phase = TouchPhase.Moved });
        Frames(1);
        // A 128 pixel drag begun on the right half turns the camera by 128 × 180 / Screen.width
        // degrees.
        Assert.Equal(128 * 180f / Screen.width, Heading(camera.gameObject), 3);

        Host.SetTouches(new Touch { position = new Vector2(200, 300), phase = TouchPhase.Began });
        Frames(1);
        Host.SetTouches(new Touch { position = new Vector2(500, 300), phase = TouchPhase.Moved });
        Frames(1);
        // A touch begun at x 200 does not turn the camera while moving on the left. Once it
        // reaches 900, the turn adds 900 - 200 = 700 pixels, measured from where that touch began.
        Assert.Equal(128 * 180f / Screen.width, Heading(camera.gameObject), 3);
        Host.SetTouches(new Touch { position = new Vector2(900, 300), phase = TouchPhase.Moved });
        Frames(1);
        Assert.Equal((128 + 700) * 180f / Screen.width, Heading(camera.gameObject), 3);
    }

    [Fact]
    public void TheFlyThroughCameraTurnsWithTheMouseHoldsItsPitchAndMovesWithTheAxes()
    {
        var fly = Add<FlyThrough>("Fly Camera");
        Host.SetAxis("Mouse X", 2);
        Host.SetAxis("Mouse Y", 10);
        Frames(1);
        Assert.Equal(30, System.Math.Atan2(-fly.transform.right.z, fly.transform.right.x) * 180 / System.Math.PI, 3);
        Assert.Equal(1, fly.transform.forward.y, 4);

        Host.SetAxis("Mouse X", 0);
        Host.SetAxis("Mouse Y", -6);
        Host.SetAxis("Vertical", 1);
        Frames(1);
        // Mouse Y 10 left the view straight up, and -6 now makes it level, so pitch stops at the
        // top instead of carrying past it.
        Assert.Equal(0, fly.transform.forward.y, 4);
        Assert.Equal(15, fly.transform.position.magnitude, 3);
        // Vertical 1 moves 15 along the 30 degree heading in one frame. Horizontal -1 then adds 15
        // at right angles, giving 15 × √2 from the start.
        Assert.Equal(30, System.Math.Atan2(fly.transform.position.x, fly.transform.position.z) * 180 / System.Math.PI, 3);

        Host.SetAxis("Vertical", 0);
        Host.SetAxis("Horizontal", -1);
        Frames(1);
        Assert.Equal(15 * System.Math.Sqrt(2), fly.transform.position.magnitude, 3);
    }
}
