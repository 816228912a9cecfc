using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Gets the current date from the network, falling back to the local clock.
/// </summary>
public class NetWorkTime : MonoBehaviour
{
    public string monthAndDay = "";
    void Start()
    {
        // The request blocks its thread, so it runs off the main thread.
        System.Threading.Tasks.Task.Run(() => Debug.Log(GetBeijingTime().ToString()));
    }

    void Update()
    {
    }

    IEnumerator GetTime()
    {
        UnityWebRequest www = UnityWebRequest.Get("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
        yield return www.SendWebRequest();
        // An empty or whitespace body falls back to the device date in "month_day" form.
        if(www.downloadHandler.text==""|| www.downloadHandler.text.Trim() == "")
        {
            monthAndDay = DateTime.Now.Month+"_"+ DateTime.Now.Day;
        }
        else
        {
            // The first two characters of the body are skipped; the rest is read as milliseconds
            // since the Unix epoch and converted to local time.
            string serverTime = www.downloadHandler.text.Substring(2);
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(Convert.ToDouble(serverTime));
            serverTime = dt.ToString();
            monthAndDay = dt.Month + "_" + dt.Day;
            Debug.Log(monthAndDay);
        }
    }
    /// <summary>
    /// A HEAD request reads only the HTTP Date header. This call is synchronous and blocks the
    /// calling thread (Start runs it on another), and on any exception it falls back to the local
    /// time.
    /// </summary>
    public static DateTime GetBeijingTime()
    {
        try
        {
            System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create("https://www.baidu.com");
            webRequest.Method = "HEAD";
            webRequest.AllowAutoRedirect = false;
            System.Net.HttpWebResponse webResponse = (System.Net.HttpWebResponse)webRequest.GetResponse();
            string date = webResponse.GetResponseHeader("date");
            webResponse.Close();
            DateTime dt;
            if (!GMTStrParse(date, out dt))
                return DateTime.Now;
            Debug.Log("aaaaaaaaaaa");
            // The Date header is GMT, so adding 8 hours gives UTC+8. If parsing fails, the local
            // time is returned.
            return dt.AddHours(8);
        }
        catch (Exception)
        {
            Debug.Log("bbbbbbbbb");
            return DateTime.Now;
        }
    }

    public static bool GMTStrParse(string gmtStr, out DateTime gmtTime)
    {
        System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
        // The "r" format is the RFC1123 pattern, for example "Sun, 06 Nov 1994 08:49:37 GMT".
        return DateTime.TryParseExact(gmtStr, "r", provider, System.Globalization.DateTimeStyles.None, out gmtTime);
    }
}
