// Stand-in of Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): UnityPlayer.currentActivity is the sign-in
// activity, whose Login(channel) answers with Handler_LoginSucceed(channel) sent to Engine.LoginReceiver.
using System;
using UnityHost;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const string Activity = "currentActivity";
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>
        /// Here only the activity's Login does anything; Unity calls any Java method.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            if (className == Activity && methodName == "Login" && Engine.LoginReceiver)
                Engine.LoginReceiver.SendMessage("Handler_LoginSucceed", args.Length > 0 ? Convert.ToString(args[0]) : "");
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == Activity && typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject(Activity);
            return default(FieldType);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
