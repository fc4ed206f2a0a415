// Stand-in for Easy Save 2 (not its code): typed values by key in one file in persistentDataPath;
// loading a missing key throws.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
    static Dictionary<string, string> _values;

    static string FilePath { get { return Path.Combine(Application.persistentDataPath, "save.es2"); } }

    static Dictionary<string, string> Values
    {
        get
        {
            if (_values == null)
            {
                _values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('\t')))
                    {
                        string[] parts = line.Split('\t');
                        _values[parts[0]] = parts[1];
                    }
                }
            }
            return _values;
        }
    }

    public static void Save<T>(T value, string key)
    {
        Values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
    }

    public static T Load<T>(string key)
    {
        if (!Values.TryGetValue(key, out string value))
        {
            throw new InvalidOperationException("ES2: no data saved under the key " + key);
        }
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string key)
    {
        return Values.ContainsKey(key);
    }
}
