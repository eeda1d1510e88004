// Stand-in for the Android activity (a device host) that the game reaches through the engine's Java bridge: each call is printed, nothing is shown.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string name;

        public AndroidJavaObject(string name) { this.name = name; }

        public void Call(string methodName, params object[] args) =>
            Engine.Say("Android " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);
    }
}
