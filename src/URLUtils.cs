using System;
using UnityEngine;

public static class URLUtils
{
    public static string GetQueryValue(string data, string variable)
    {
        try
        {
            // Takes text after the first "variable=" that starts the data or follows '?' or '&', up to
            // '&' or '?'; an absent variable yields a single space.
            return ("&" + data).Split(new string[] { "?" + variable + "=", "&" + variable + "=" }, StringSplitOptions.None)[1]
                .Split('&')[0]
                .Split('?')[0]
                .Trim();
        }
        catch(Exception ex)
        {
            Debug.LogError("[BI.URLUtils] An error has occured: "+ ex.Message);
            return " ";
        }
            
    }
}
