// Stand-in for the maker's localization service (BI.Localization): looks keys up in the game's own
// table, the "key,value" files Resources/Localization/<Category>/en.txt that LocalizationManager reads
// (every category; the first line with a key wins), and the text component the windows reference.
using System;
using System.IO;
using UnityEngine;

namespace BI.Localization
{
    public static class LocalizationService
    {
        private const string Language = "en";

        // upperCase: the default true gives the text in capitals (titles and button labels); the
        // dialog texts ask for false and get it as written. A missing key gives the key itself.
        public static string GetLocalization(string key, bool upperCase = true)
        {
            string text = Find(key) ?? key;
            return upperCase ? text.ToUpperInvariant() : text;
        }

        public static string GetApplicationLanguage()
        {
            return Language;
        }

        private static string Find(string key)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization");
            if (!Directory.Exists(root))
            {
                return null;
            }
            string[] categories = Directory.GetDirectories(root);
            Array.Sort(categories, StringComparer.Ordinal);
            foreach (string category in categories)
            {
                string file = Path.Combine(category, Language + ".txt");
                if (!File.Exists(file))
                {
                    continue;
                }
                foreach (string line in File.ReadAllLines(file))
                {
                    // As LocalizationManager: split at the first comma, quotes removed.
                    string[] parts = line.Split(new[] { ',' }, 2);
                    if (parts.Length > 1 && parts[0].Replace("\"", string.Empty) == key)
                    {
                        return parts[1].Replace("\"", string.Empty);
                    }
                }
            }
            return null;
        }
    }

    public class TextLocalizedWithArgument : MonoBehaviour
    {
    }
}
