/*
 * Decides whether the player's public IP lies in a country on a fixed code list. GetCountry sets
 * status to working and starts CheckEU. CheckEU fetches the IP, asks a geolocation service about
 * it, pulls out the country code and sets status to EU, NotEU or Error. Callers poll status, since
 * the result arrives later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CountryLocationSevice : MonoBehaviour
{

    public enum Status { working, EU, Error, NotEU };
    public Status status;

    private List<string> countriesCodes = new List<string>() { "GB","AT","BE","BG","HU","GR","DE","DK","IT","IE","ES","CY","LU","LV","LT","MT","NL","PT","PL","RO","SI","SK","FR","FI","HR","CZ","SE","EE"};

    public void GetCountry()
    {
        status = Status.working;
        StartCoroutine(CheckEU());
    }

    IEnumerator CheckEU()
    {
        WWW www = new WWW("http://icanhazip.com/");
        yield return www;
        if (www.error != null)
        {
            status = Status.Error;
            yield break;
        }
        string ip = www.text;
        if (String.IsNullOrEmpty(ip))
        {
            status = Status.Error;
            yield break;
        }

        www = new WWW("http://www.geoplugin.net/json.gp?ip=" + ip);
        yield return www;
        if (www.error != null)
        {
            status = Status.Error;
            yield break;
        }
        // The reply is scanned as plain text. A fragment like "countryCode":"FR" splits on the
        // colon to "FR", and stripping the quotes leaves FR.
        string[] results = www.text.Split(new char[] { ',' });
        string shortName = string.Empty;
        foreach (var item in results)
        {
            if (item.Contains("countryCode"))
            {
                var nameArr = item.Split(new char[] { ':' });
                try
                {
                    var sourceStr = nameArr[1];
                    shortName = sourceStr.Replace("\"", String.Empty).Replace(",", String.Empty);
                    Debug.Log(shortName);
                    break;
                }
                catch
                {
                    status = Status.Error;
                    yield break;
                }
            }
        }
        // If no fragment mentions countryCode, shortName stays empty, matches no listed code, and
        // status becomes NotEU.
        Debug.Log("current country is " + shortName, true);
        if (countriesCodes.Contains(shortName))
        {
            status = Status.EU;
        }
        else
        {
            status = Status.NotEU;
        }
    }
}
