// Stands in for the Leanplum SDK: no server, so variables keep their defaults and a VariablesChanged
// handler is called as soon as it is added; the push and purchase registrations are logged.
using UnityEngine;

namespace LeanplumSDK
{
    public delegate void VariablesChangedHandler();

    public static class Leanplum
    {
        public const string LeanplumGcmSenderId = "LeanplumGcmSenderId";

        public static event VariablesChangedHandler VariablesChanged
        {
            add { value(); }
            remove { }
        }

        public static void SetGcmSenderId(string senderId)
        {
            Debug.Log("Leanplum: GCM sender id " + senderId);
        }

        public static void RegisterForIOSRemoteNotifications()
        {
            Debug.Log("Leanplum: registered for iOS remote notifications");
        }

        public static void TrackIOSInAppPurchases()
        {
            Debug.Log("Leanplum: tracking iOS in-app purchases");
        }
    }

    public class Var
    {
        public static Var<T> Define<T>(string name, T defaultValue)
        {
            return new Var<T>(defaultValue);
        }
    }

    public class Var<T> : Var
    {
        public Var(T defaultValue)
        {
            Value = defaultValue;
        }

        public T Value { get; private set; }
    }
}
