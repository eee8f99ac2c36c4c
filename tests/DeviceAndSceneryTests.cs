using UnityEngine;
using Xunit;

public class FlashlightTests : GameTest
{
    [Fact]
    public void TheFlashlightTurnsThePhonesTorchOnAndOffAndOffWhenLeaving()
    {
        var flashlight = Add<FlashlightLEDReal>("Flashlight");
        FlashlightLEDReal.StartFlashlightLED = true;
        Frames(1);
        Assert.Equal("torch", Host.PhoneFlashMode);
        Assert.True(flashlight.FlashlightActivity);
        // The start flag is cleared between 2.9 and 3.1 seconds of game time, yet the torch stays
        // on until the stop flag is set.
        PlayUntil(2.9f);
        Assert.True(FlashlightLEDReal.StartFlashlightLED);
        PlayUntil(3.1f);
        Assert.False(FlashlightLEDReal.StartFlashlightLED);
        Assert.Equal("torch", Host.PhoneFlashMode);

        FlashlightLEDReal.StopFlashlightLED = true;
        Frames(1);
        Assert.Equal("off", Host.PhoneFlashMode);
        Assert.False(flashlight.FlashlightActivity);

        FlashlightLEDReal.StopFlashlightLED = false;
        FlashlightLEDReal.StartFlashlightLED = true;
        Frames(1);
        // Loading a level turns the torch off and leaves the camera free to be opened again.
        Host.LoadLevel("Menu");
        Assert.Equal("off", Host.PhoneFlashMode);
        Assert.NotNull(new AndroidJavaClass("android.hardware.Camera").CallStatic<AndroidJavaObject>("open", 0));
    }

    [Fact]
    public void APhoneWithoutACameraLogsTheError()
    {
        Host.PhoneHasCamera = false;
        var flashlight = Add<FlashlightLEDReal>("Flashlight");
        FlashlightLEDReal.StartFlashlightLED = true;
        Frames(1);
        Assert.Contains("[CameraParametersAndroid] Camera not available", Log);
        // Without a camera the script still counts the flashlight as on; only the log tells of the
        // failure.
        Assert.True(flashlight.FlashlightActivity);
    }
}

public class MessageBoxTests : GameTest
{
    [Fact]
    public void MessagesAttachToTheMessageBoxOnceTheFirstKindTurnedAndKeepTheirScaleAtOne()
    {
        var box = new GameObject("Message Box", typeof(RectTransform)) { tag = "MessageBox" };
        var mine = new GameObject("My Message", typeof(RectTransform));
        mine.AddComponent<MessageBoxFinder>();
        var theirs = new GameObject("Their Message", typeof(RectTransform));
        theirs.AddComponent<MessageBoxFinderOtherPeoples>();
        mine.transform.localScale = new Vector3(3, 3, 3);
        theirs.transform.localScale = new Vector3(2, 2, 2);
        // By the second frame both finders have found the box by its tag and moved under it, and
        // their scales of 3 and 2 are put back to one.
        Frames(2);

        Assert.Same(box.transform, mine.transform.parent);
        Assert.Same(box.transform, theirs.transform.parent);
        // Only MessageBoxFinder turns its message, a quarter turn about z that points its right
        // axis up; the other kind keeps its rotation.
        Assert.Equal(new Vector3(0, 1, 0), mine.transform.right);
        Assert.Equal(new Vector3(1, 0, 0), theirs.transform.right);
        Assert.Equal(Vector3.one, mine.transform.localScale);
        Assert.Equal(Vector3.one, theirs.transform.localScale);
    }
}

public class SceneryTests : GameTest
{
    [Fact]
    public void SceneryTurnsPulsesScrollsAndTheFakeCameraGoesOffAfterATenthOfASecond()
    {
        GameObject icon = Make("Place Icon");
        icon.AddComponent<RotationPlaceIcon>();
        GameObject sun = Make("Sun");
        sun.AddComponent<SunManager>();
        var pulse = Make("Lamp").AddComponent<PulseLight>();
        pulse.gameObject.AddComponent<Light>();
        pulse.duration = 4;
        var water = Make("Water").AddComponent<UVScroller_water>();
        Material material = water.gameObject.AddComponent<Renderer>().material;
        var manager = Add<Manager>("Manager");
        manager.CameraFake = Make("Camera Fake");

        // The fake camera is still on at 0.05 and about 0.1 seconds and is off at 0.16.
        Frames(1, 0.05f);
        Assert.True(manager.CameraFake.activeSelf);
        Frames(1, 0.05f);
        Assert.True(manager.CameraFake.activeSelf);
        Frames(1, 0.06f);
        Assert.False(manager.CameraFake.activeSelf);

        Frames(99, 0.01f);
        // t = 0.16 + 99 × 0.01 = 1.15 seconds.
        float t = Time.time;
        Assert.Equal(50 * t, Heading(icon), 2);
        // The sun turns a fixed step a frame, not a second: 102 frames give 1.02 degrees whatever
        // their length.
        Assert.Equal(1.02f, Heading(sun), 3);
        // The intensity swings between 0 and 22 with a period of duration seconds.
        Assert.Equal(Mathf.Cos(2 * Mathf.PI * t / 4) * 11 + 11, pulse.GetComponent<Light>().intensity, 4);
        Assert.Equal(new Vector2(0.05f * t, 0.1f * t), material.GetTextureOffset("_MainTex"));
        Assert.Equal(new Vector2(0.05f * t, 0.1f * t), material.GetTextureOffset("_HeightTex"));
        Assert.Equal(new Vector2(0.025f * t, 0.1f * t), material.GetTextureOffset("_FoamTex"));
    }
}
