// Stand-in for the maker's remote-config client (BI.Backend): instead of a server, values come from a
// local JSON object ({"key": value, ...}) in the file named by the environment variable
// REMOTE_CONFIG_PATH, else Resources/RemoteConfig.json next to the program; a key missing there (or no
// file) gives the caller's default. The file is read at each lookup.
using System;
using System.IO;
using System.Text.Json;

namespace BI.Backend
{
    public static class RemoteConfig
    {
        public static event Action OnChange;

        public static bool GetBool(string key, bool defaultValue)
        {
            JsonElement value;
            if (TryGetValue(key, out value) && (value.ValueKind == JsonValueKind.True || value.ValueKind == JsonValueKind.False))
            {
                return value.GetBoolean();
            }
            return defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            JsonElement value;
            if (TryGetValue(key, out value) && value.ValueKind == JsonValueKind.Number)
            {
                return value.GetSingle();
            }
            return defaultValue;
        }

        // The fetched values are those of the file; activating them tells the listeners to re-read.
        public static void ActivateFetched()
        {
            OnChange?.Invoke();
        }

        private static bool TryGetValue(string key, out JsonElement value)
        {
            value = default;
            string path = Environment.GetEnvironmentVariable("REMOTE_CONFIG_PATH");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppContext.BaseDirectory, "Resources", "RemoteConfig.json");
            }
            if (!File.Exists(path))
            {
                return false;
            }
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                if (!document.RootElement.TryGetProperty(key, out JsonElement found))
                {
                    return false;
                }
                value = found.Clone();
                return true;
            }
        }
    }

    public class RemoteSingleCrossPromoData
    {
    }
}
