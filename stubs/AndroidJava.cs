// Stand-in for UnityEngine's AndroidJavaClass/AndroidJavaObject, reaching the phone's camera
// (android.hardware.Camera) as a device: "open" gives the camera when the phone has one and fails while it
// is held, until "release"; its parameters keep the flash mode that setFlashMode sets, and setParameters
// applies them to the camera.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return (ReturnType)Invoke(methodName, args); }

        internal virtual object Invoke(string methodName, object[] args)
        {
            // A method name not handled here throws InvalidOperationException, whereas Unity
            // throws AndroidJavaException.
            throw new InvalidOperationException("java.lang.NoSuchMethodError: " + methodName);
        }

        internal sealed class Camera : AndroidJavaObject
        {
            internal string flashMode = "off";
            internal bool held;

            internal override object Invoke(string methodName, object[] args)
            {
                switch (methodName)
                {
                    case "getParameters":
                        return new Parameters { flashMode = flashMode };
                    case "setParameters":
                        flashMode = ((Parameters)args[0]).flashMode;
                        return null;
                    case "startPreview":
                        return null;
                    case "release":
                        held = false;
                        return null;
                    default:
                        return base.Invoke(methodName, args);
                }
            }
        }

        internal sealed class Parameters : AndroidJavaObject
        {
            internal string flashMode;

            internal override object Invoke(string methodName, object[] args)
            {
                switch (methodName)
                {
                    case "setFlashMode":
                        flashMode = (string)args[0];
                        return null;
                    case "getFlashMode":
                        return flashMode;
                    default:
                        return base.Invoke(methodName, args);
                }
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        internal static Camera PhoneCamera = new Camera();
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            if (className == "android.hardware.Camera" && methodName == "open")
            {
                if (PhoneCamera.held)
                {
                    throw new InvalidOperationException("java.lang.RuntimeException: Fail to connect to camera service");
                }
                PhoneCamera.held = Host.PhoneHasCamera;
                return (ReturnType)(object)(Host.PhoneHasCamera ? PhoneCamera : null);
            }
            throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + methodName);
        }
    }
}
