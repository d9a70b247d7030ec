/*
 * Keeps the user's preferences in memory as text values. They are read from one file in the
 * user's application-data folder on first use, one "key=value" a line, and Save writes them all
 * back. A missing key reads as the default given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Tools.CommonUniversal
{
    public static class Preferences
    {
        private static readonly string FilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GameLauncher", "preferences.txt");

        private static Dictionary<string, string> _values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values != null)
                    return _values;
                _values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var separator = line.IndexOf('=');
                        if (separator > 0)
                            _values[line.Substring(0, separator)] = line.Substring(separator + 1);
                    }
                }
                return _values;
            }
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return Values.TryGetValue(key, out var value) ? bool.Parse(value) : defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out var value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            Values[key] = value.ToString();
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
