// Stand-in for Easy Save 2 (not its code): typed values by key in one file in persistentDataPath;
// loading a missing key throws.
using System;
using System.Globalization;
using UnityEngine;

public static class ES2
{
    static KeyValueFile _file = new KeyValueFile("save.es2");

    public static void Save<T>(T value, string key)
    {
        _file.Set(key, Convert.ToString(value, CultureInfo.InvariantCulture));
    }

    public static T Load<T>(string key)
    {
        if (!_file.TryGet(key, out string value))
        {
            throw new InvalidOperationException("ES2: no data saved under the key " + key);
        }
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string key)
    {
        return _file.TryGet(key, out string value);
    }
}
