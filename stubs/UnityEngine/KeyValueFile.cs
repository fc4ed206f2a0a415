// Stand-in for the Unity engine's save files (not Unity's code): string values by key in one file
// in persistentDataPath, read on first use and written at once. PlayerPrefs and ES2 keep theirs here.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    internal class KeyValueFile
    {
        readonly string _fileName;
        Dictionary<string, string> _values;

        public KeyValueFile(string fileName)
        {
            _fileName = fileName;
        }

        string FilePath { get { return Path.Combine(Application.persistentDataPath, _fileName); } }

        Dictionary<string, string> Values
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

        public bool TryGet(string key, out string value)
        {
            return Values.TryGetValue(key, out value);
        }

        public void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }
}
