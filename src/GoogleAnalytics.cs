using System;
using UnityEngine;
using System.Collections;

public sealed class GoogleAnalytics
{
    public static readonly GoogleAnalytics Instance = new GoogleAnalytics();

    private static string accountid = String.Empty;
    private static string domain = String.Empty;
    private static Hashtable requestParams = new Hashtable();

    public static void LogPage(string page)
    {
        LogEvent(page, String.Empty, String.Empty, String.Empty, 0);
    }

    public static void LogEvent(string page, string category, string action, string opt_label, int opt_value)
    {
        //Check the required values:
        if (domain.Length == 0) { Debug.Log("GoogleAnalytics settings not set!"); return; };

        //Generate the required random values:
        long rndval = UnityEngine.Random.Range(10000000, 99999999);
        // One random value serves as request number, hit id and the second cookie field.
        long utma1 = UnityEngine.Random.Range(1000000000, 2000000000);
        long utmht = GetEpochTime();

        //Buildup the fake cookie:
        string equals = "%3D";
        string splitter = "%7C";
        string[] utmccs = new string[]{
            rndval + "." + utma1 + "." + utmht + "." + utmht + "." + utmht + ".2" + WWW.EscapeURL(";") + WWW.EscapeURL("+")
        };

        //Buildup the fake source:
        string utmcccn = "utmcsr" + equals + "(direct)" + splitter + "utmccn" + equals + "(direct)" + splitter + "utmcmd" + equals + "(none)" + WWW.EscapeURL(";");

        //Buildup the __utmz content:
        string utmcc = rndval + "." + utmht + ".2.2.2." + utmcccn;

        //If no page title has been supplied then use Application.loadedLevelName
        if (page.Length == 0) page = Application.loadedLevelName;

        //Flash specific info:
        requestParams.Clear();
        // The table is cleared and refilled on each call; Hashtable.Add throws on a duplicate key,
        // so each key is added once.
        requestParams.Add("utmwv", "4.6.5"); //Client version
        requestParams.Add("utmn", utma1.ToString()); //Random request number
        requestParams.Add("utmhn", WWW.EscapeURL(domain)); //Domain we're reporting for
        requestParams.Add("utmcs", "ISO-8859-1"); //Character encoding
        requestParams.Add("utmsr", Screen.currentResolution.width + "x" + Screen.currentResolution.height); //Screen resolution
        requestParams.Add("utmsc", "24-bit"); //Color depth
        requestParams.Add("utmul", "nl"); //Browser language
        requestParams.Add("utmje", "0"); //Java enabled
        requestParams.Add("utmfl", "-");  //Flash version
        requestParams.Add("utmdt", WWW.EscapeURL(page)); //Page title
        requestParams.Add("utmhid", utma1.ToString()); //Random request number #2
        requestParams.Add("utmr", "-"); //Referer
        // Sent unescaped, unlike utmdt, so a title with '&' or '=' splits this parameter.
        requestParams.Add("utmp", page); //Page title without URL encoding
        requestParams.Add("utmac", accountid); //Required, UA-XXXXX-X
        requestParams.Add("utmcc", "__utma" + equals + utmccs[0] + "__utmz" + equals + utmcc); //transfer params
        // Both category and action must be non-empty for the event fields; the value is sent only
        // when a label is present, e.g. "5(Menu*Open*Pause)(3)".
        if (category.Length > 0 && action.Length > 0) //Event tracking
        {
            string utmeString = "5(" + category + "*" + action;
            if (opt_label.Length > 0)
            {
                utmeString += "*" + opt_label + ")(" + opt_value.ToString() + ")";
            }
            else
            {
                utmeString += ")";
            }
            requestParams.Add("utme", utmeString);
            requestParams.Add("utmt", "event");
        }

        ArrayList content = new ArrayList();
        // Hashtable enumeration order is unspecified, so parameter order in the URL can vary.
        foreach (string ikey in requestParams.Keys)
        {
            content.Add(ikey + "=" + requestParams[ikey]);
        }
        // The URL is only logged here; no request is sent.
        string reqstring = "http://www.google-analytics.com/__utm.gif?" + String.Join("&", (string[])content.ToArray(typeof(string)));

        //log our url
        Debug.Log("[Google URL]" + reqstring);
    }

    private static long GetEpochTime()
    {
        //Get the seconds between epoch and now
        var ts = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        // Whole seconds since 1970 in UTC.
        long epochTS = (((ts.Days * 24) + ts.Hours) * 60 + ts.Minutes) * 60 + ts.Seconds;
        return epochTS;
    }
}
