// Stand-in for the Anti-Cheat Toolkit: obscured values (kept plainly) and ObscuredPrefs, which keeps
// its values in save/<crypto key>.json under the working folder, one store per crypto key.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        int value;
        public static implicit operator ObscuredInt(int v) => new ObscuredInt { value = v };
        public static implicit operator int(ObscuredInt o) => o.value;
        public static ObscuredInt operator ++(ObscuredInt o) => o.value + 1;
        public static ObscuredInt operator --(ObscuredInt o) => o.value - 1;
        public override string ToString() => value.ToString();
        public string ToString(string format) => value.ToString(format);
    }

    public struct ObscuredFloat
    {
        float value;
        public static implicit operator ObscuredFloat(float v) => new ObscuredFloat { value = v };
        public static implicit operator float(ObscuredFloat o) => o.value;
        public static ObscuredFloat operator ++(ObscuredFloat o) => o.value + 1;
        public static ObscuredFloat operator --(ObscuredFloat o) => o.value - 1;
        public override string ToString() => value.ToString();
        public string ToString(string format) => value.ToString(format);
    }

    public static class ObscuredPrefs
    {
        /// <summary>The folder of the stores, under the working folder unless set to a full path.</summary>
        public static string folder = "save";
        static string file;
        static Dictionary<string, string> store = new Dictionary<string, string>();

        public static void SetNewCryptoKey(string key)
        {
            // Keys that differ only in characters other than letters and digits map to the same
            // file, so they share one store.
            string safe = new string(key.Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
            file = Path.Combine(folder, safe + ".json");
            store = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }
        static void Set(string key, string value)
        {
            store[key] = value;
            // Until SetNewCryptoKey has run, values stay in memory and are gone on exit, unlike
            // ObscuredPrefs, which stores them in PlayerPrefs.
            if (file == null) return;
            Directory.CreateDirectory(folder);
            File.WriteAllText(file, JsonSerializer.Serialize(store));
        }
        static string Get(string key) => store.TryGetValue(key, out var v) ? v : null;

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetBool(string key, bool value) { Set(key, value ? "1" : "0"); }
        public static int GetInt(string key) => int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
        public static float GetFloat(string key) => float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f;
        public static string GetString(string key) => Get(key) ?? "";
        public static bool GetBool(string key) => Get(key) == "1";
        public static void DeleteKey(string key)
        {
            if (store.Remove(key) && file != null) File.WriteAllText(file, JsonSerializer.Serialize(store));
        }
    }
}
