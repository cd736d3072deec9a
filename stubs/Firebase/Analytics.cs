// Stand-in for Firebase Analytics: an event is printed, not sent.
using UnityEngine;

namespace Firebase.Analytics
{
    public sealed class Parameter
    {
        readonly string name;
        readonly string value;

        public Parameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public override string ToString() { return name + "=" + value; }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Analytics: " + name + " " + string.Join(", ", (object[])parameters));
        }
    }
}
