/*
 * Reversible character-shift cipher for strings, string arrays and string dictionaries, plus a
 * seeded pseudo-random helper. Dictionaries flatten to alternating key/value entries. Arrays run
 * each item through Crypt and join the results with '!', and decryption splits on '!' before
 * undoing Crypt per item. Crypt derives three small numbers from the key, shifts each char by a
 * position-dependent offset, and reverses the char order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Encryption : MonoBehaviour {

    public static char RandomChar(int seed,int iterations){
        // RNG returns 0..93 here, so the char falls in printable ASCII 33..126.
        return (char)(33 + RNG (seed, iterations,94));
    }

    public static int RNG(int seed,int iterations,int max){
        System.Random rng = new System.Random (seed);
        for (int i=0;i<iterations;++i)
            rng.Next ();

        // Next() is non-negative, so the result lies in 0..max-1; because iterations values are
        // discarded first, the same seed and iterations give the same value.
        return rng.Next () % max;
    }

    public static string EncryptDict(Dictionary<string,string> data,string key){
        List<string> array = new List<string> ();

        foreach(var pair in data){
            array.Add (pair.Key);
            array.Add (pair.Value);
        }

        return EncryptArray(array.ToArray (),key);
    }

    public static string EncryptArray(string[] data,string key){

        string result = string.Empty;

        for (int i = 0; i < data.Length; ++i) 
            result += Crypt (data [i], key, true)+ ((i < data.Length - 1) ? "!" : string.Empty);

        return result;
    }

    public static string Encrypt(string data,string key){
        return Crypt (data, key, true);
    }

    public static Dictionary<string,string> DecryptDict(string data,string key){

        Dictionary<string,string> dict = new Dictionary<string,string> ();

        string[] array = DecryptArray (data, key);

        // An odd count cannot pair keys with values, so an error is logged and an empty dictionary
        // returned; a repeated key makes Add throw.
        if (array.Length % 2 != 0) {
            Debug.LogError ("unable to parse dictionary");
            return dict;
        }

        for(int i=0;i<array.Length/2;++i)
            dict.Add (array [i*2],array[(i*2) + 1]);

        return dict;
    }

    public static string[] DecryptArray (string data,string key){
        string[] array = data.Split ('!');

        for (int i = 0; i < array.Length; ++i) 
            array [i] = Crypt (array [i], key, false);

        return array;
    }

    public static string Decrypt(string data,string key){
        return Crypt (data, key, false);
    }

    private static string Crypt(string value,string key,bool encrypt){
        char[] result = new char [value.Length];

        char[] values = value.ToCharArray();
        int[] keys = new int[3];

        // Characters at even indices sum into keys[0] and odd ones into keys[1], then each of the
        // three is reduced to 1..13. For key "ab", 97 and 98 give keys[2]=1, keys[0]=7 and
        // keys[1]=8.
        for (int i = 0; i < key.Length; ++i) {
            keys [i % 2] += key [i];
        }
        keys [2] = (keys [0] + keys [1])%13 + 1;
        keys [0] = keys [0] % 13 + 1;
        keys [1] = keys [1] % 13 + 1;

        // Decryption reverses first so each char returns to the index it had when it was shifted,
        // making the subtracted offset match the added one.
        if (!encrypt)
            Array.Reverse (values);

        for (int i = 0; i < values.Length;++i) {
            // Offset is ((i+keys[2]) % keys[0]) + (i % keys[1]) + 2, so always at least 2; with
            // key "ab", i=0 gives 1+0+2=3, so 'A' encrypts to 'D'.
            result [i] = CharOffset (values [i], (char)(((i+keys[2]) % keys [0]) + ((i % keys [1])+2)), encrypt);

        }
        if (encrypt)
            Array.Reverse (result);

        return new string (result);
    }

    private static char CharOffset(char c,char offset,bool encrypt){
        if (encrypt)
            c += offset;
        else
            c -= offset;
        return c;
    }
}
