 /*
  * Keeps a key-value store in memory and persists it as one encrypted string in PlayerPrefs,
  * stored under an encrypted key alongside decoy entries. Awake optionally wipes everything, loads
  * or creates the store, then publishes the instance. The static accessors need that load to have
  * happened, since userData is null before it. Every setter rewrites the whole store and flushes
  * PlayerPrefs.
  */
 using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class SaveSystem : MonoBehaviour {
    public static SaveSystem instance;
    /// <summary>
    /// Number of decoy key-value pairs written beside the real one on each save.
    /// </summary>
    private static int securityLevel = 5;
    private static string encryptionKey = "default";
    private static Dictionary<string, string> userData;
    
    public bool deleteSaveOnAwake;

    void Awake() {

        if(deleteSaveOnAwake) {
            DeleteAll();
        }

        LocalLoad();
        instance = this;
    }

    public static void DeleteAll() {

        PlayerPrefs.DeleteAll();
        userData = new Dictionary<string, string>();
    }

    public static bool HasKey(string key) {
        return userData.ContainsKey(key);
    }

    private static void LocalLoad()
    {

        if (PlayerPrefs.HasKey(GetEncryptedKey()))
        {
            userData = Encryption.DecryptDict(PlayerPrefs.GetString(GetEncryptedKey()), encryptionKey);
        }
        else
        {
            userData = new Dictionary<string, string>();
            // Saving straight away writes the empty store, so the encrypted key exists on the next
            // start.
            LocalSave();
        }
    }

    private static void LocalSave()
    {

        string data = GetEncryptedData();
        string key = GetEncryptedKey();

        if (string.IsNullOrEmpty(data))
        {

            // This clears every PlayerPrefs entry, not only this store's.
            PlayerPrefs.DeleteAll();
            return;
        }

        PlayerPrefs.SetString(key, data);

        // Each decoy pairs a key of the same length as the real one with a shuffle of the real
        // data, so decoys match the real entry in size.
        for (int i = 0; i < securityLevel; i++)
        {
            PlayerPrefs.SetString(GetFakeKey(i, key), GetFakeData(i, data));
        }

        PlayerPrefs.Save();
    }

    private static string GetEncryptedKey()
    {
        return Encryption.Encrypt(encryptionKey, encryptionKey);
    }

    private static string GetEncryptedData()
    {
        return Encryption.EncryptDict(userData, encryptionKey);
    }

    private static string GetFakeKey(int index, string originalKey)
    {
        int keySize = originalKey.Length;
        // The key is rebuilt character by character until it differs from the real key. Between
        // tries, index is multiplied by 15 (10 plus securityLevel).
        while (originalKey == GetEncryptedKey())
        {

            originalKey = string.Empty;
            for (int i = 0; i < keySize; i++)
            {
                originalKey += Encryption.RandomChar(encryptionKey[i], index);
            }

            index *= 10 + securityLevel;
        }

        return originalKey;
    }

    private static string GetFakeData(int index, string originalData) {
        char[] dataChars = originalData.ToCharArray();
        // Swaps each position with one chosen by Encryption.RNG from the seed, position and
        // length, so the result keeps the same characters in a different order.
        for(int i=0; i < dataChars.Length; i++)
        {
            int newIndex = Encryption.RNG(index, i, originalData.Length);
            char temp = dataChars[newIndex];

            dataChars[newIndex] = dataChars[i];
            dataChars[i] = temp;
        }

        return new string(dataChars);
    }

    public void SetInt(string key, int value) {

        if (userData.ContainsKey(key))
        {
            userData[key] = value.ToString();
        }
        else
        {
            userData.Add(key, value.ToString());
        }

        LocalSave();
    }

    public static int GetInt(string key)
    {

        if(HasKey(key))
        {
            int temp;
            if (int.TryParse(userData[key], out temp))
            {

                return temp;
            }
            else
            {

                Debug.LogError("couldn't parse value for key'" + key + "'");
            }
        }
        else
        {

            Debug.LogError("key '" + key + "' not found");
        }

        // A missing key and an unparseable value both log an error and return 0, which cannot be
        // told apart from a stored 0. Check HasKey first when that matters.
        return 0;
    }

    public static void SetFloat(string key, float value)
    {

        if (HasKey(key))
        {
            // ToString and TryParse use the invariant culture, so a value reads back the same under
            // any device locale.
            userData[key] = value.ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            userData.Add(key, value.ToString(CultureInfo.InvariantCulture));
        }

        LocalSave();
    }

    public static float GetFloat(string key)
    {

        if (HasKey(key))
        {
            float temp;
            if (float.TryParse(userData[key], NumberStyles.Float, CultureInfo.InvariantCulture, out temp))
            {
                return temp;
            }
            else
            {

                Debug.LogError("couldn't parse value for key'" + key + "'");
            }
        }
        else
        {

            Debug.LogError("key '" + key + "' not found");
        }

        // Returns 0 on the same two failures as GetInt.
        return 0;
    }

    public static void SetString(string key, string value)
    {

        if (HasKey(key))
        {
            userData[key] = value;
        }
        else
        {
            userData.Add(key, value);
        }

        LocalSave();
    }

    public static string GetString(string key)
    {

        if (HasKey(key))
        {
            return userData[key];
        }
        else
        {

            Debug.LogError("key '" + key + "' not found");
        }

        // A missing key yields an empty string after the error is logged.
        return string.Empty;
    }


}
