// Stand-in for the Unity engine: Time, Input, Resources, Debug, SystemLanguage, SerializeField.
using System;

namespace UnityEngine {

    public static class Time {
        // The step of the frame being run.
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode {
        U = 117
    }

    public static class Input {
        // True in the one frame in which the host pressed that key.
        public static bool GetKeyDown(KeyCode key) {
            return Engine.keysDown.Contains(key);
        }
    }

    public static class Resources {
        // The art is missing: a blank placeholder asset named by its path.
        public static T Load<T>(string path) where T : Object, new() {
            return new T { name = path };
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public enum SystemLanguage {
        English,
        Spanish
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute {
    }
}
