/*
 * Switches an Android phone's camera flash on and off as a torch, driven by two static flags set
 * elsewhere. While StartFlashlightLED is raised, Update calls FL_Start every frame until Number
 * reaches three seconds, then lowers the flag. StopFlashlightLED does the same with FL_Stop, using
 * the same timer. The camera handle is opened on first use through the android.hardware.Camera
 * Java class and released in OnDestroy.
 */
using UnityEngine;

public class FlashlightLEDReal : MonoBehaviour
{
    private AndroidJavaObject camera1;
    public static bool StartFlashlightLED = false;
    public static bool StopFlashlightLED=false;
    private bool Active = false;
    public bool FlashlightActivity = false;
    public  float Number;

    void Update ()
    {
        if (StartFlashlightLED == true)
        {
            FL_Start();
            // Counts seconds; at 3 the flag is lowered and the timer reset, so FL_Start repeats
            // every frame until then.
            Number += 1 * Time.deltaTime;
            if (Number >= 3)
            {
                StartFlashlightLED = false;
             Number=   0;
            }

        }
        if (StopFlashlightLED == true)
        {
            FL_Stop();
            Number += 1 * Time.deltaTime;
            if (Number >= 3)
            {
                StopFlashlightLED = false;
                Number = 0;
            }
        }
    }

    private void FL_Start()
    {
        FlashlightActivity = true;
        AndroidJavaClass cameraClass = new AndroidJavaClass("android.hardware.Camera");

        WebCamDevice[] devices = WebCamTexture.devices;
      

        int camID = 0;
       

        if (camera1 == null)
        {
            // Camera 0 is opened only while no handle is held, so the per-frame FL_Start calls
            // reuse one handle.
            camera1 = cameraClass.CallStatic<AndroidJavaObject>("open", camID);
        }

        if (camera1 != null)
        {
            // The flash mode is changed on a fetched parameters object and only takes effect when
            // written back with setParameters.
            AndroidJavaObject cameraParameters = camera1.Call<AndroidJavaObject>("getParameters");
            cameraParameters.Call("setFlashMode", "torch");
            camera1.Call("setParameters", cameraParameters);
            
            Active = true;
        }
        else
        {
            Debug.LogError("[CameraParametersAndroid] Camera not available");
        }
    }

    void OnDestroy()
    {
        FL_Stop(); // turn off the flash
        if (camera1 != null)
        {
            camera1.Call("release"); // give the camera back to the phone
        }
    }

    private void FL_Stop()
    {
        FlashlightActivity = false;
        // Without an open handle, for example if FL_Start never ran, only the error is logged.
        if (camera1 != null)
        {

            AndroidJavaObject cameraParameters = camera1.Call<AndroidJavaObject>("getParameters");
            cameraParameters.Call("setFlashMode","off");
            camera1.Call("setParameters", cameraParameters);
            camera1.Call("startPreview");
          
            Active = false;
        }
        else
        {
            Debug.LogError("[CameraParametersAndroid] Camera not available");
        }
    }
}
