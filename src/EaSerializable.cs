using System.IO;
using UnityEngine;

/// <summary>
/// Saved data: read from its JSON file under persistentDataPath on first use, else the defaults, and
/// written back when the application quits.
/// </summary>
public class EaSerializable<T> where T : EaSerializable<T>, new() {
    static T _instance;

    static string path {
        get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
    }

    public static T instance {
        get {
            if (_instance == null) {
                _instance = File.Exists(path) ? JsonUtility.FromJson<T>(File.ReadAllText(path)) : new T();
                Application.quitting += Save;
            }

            return _instance;
        }
    }

    static void Save() {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(path, JsonUtility.ToJson(_instance));
        // The run is over: the next one reads the file again.
        _instance = null;
    }
}
