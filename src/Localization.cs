/*
 * Loads two XML resources into one dictionary keyed by language code plus key name, lowercased.
 * value looks entries up for the current or a given language, loading on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using System.Linq;

/// <summary>
/// Simple localization class. Doesn't support plurals.
/// </summary>
public static class Localization
{

    private static IDictionary<string, string> _content = new System.Collections.Generic.Dictionary<string, string>();
    public static string language = "RU";
    private static string resourceName = "Localization";
    private static bool isInit = false;


    public static Action onLanguageChange = () => { };

    public static bool IsInit()
    {
        return isInit;
    }


    /// <summary>
    /// isInit is set before loading, and a forced reload does not clear _content, so entries
    /// already present are reported as duplicates and kept.
    /// </summary>
    public static void init(bool forceInit = false)
    {
        if (isInit && !forceInit)
            return;

        isInit = true;


        var filesToLoad = new string[] {resourceName, "LocalizationInGame" };

		foreach (var fileName in filesToLoad) {

			//load file
			var xml = new XmlDocument ();{
				xml.XmlResolver = null;
				xml.LoadXml(Resources.Load(fileName).ToString());
				if (xml == null) {
					Debug.Log ("Couldnt Load Xml");
                    return;
                }
			}

			//Get Localization node
			var localizationNode = xml.ChildNodes.Item (1).ChildNodes.Item (0);

			//for lang node
			foreach (XmlNode langNode in localizationNode.ChildNodes) {      
            
				//load Keys
				if (langNode.LocalName == "Key") {

					foreach (XmlNode langValueNode in langNode) {

						// Each child element's name is the language, so a Key named Play with an
						// EN child holding Start stores enplay mapped to Start. The first
						// definition of a key wins.
						string keyName = (langValueNode.LocalName + langNode.Attributes.GetNamedItem ("name").Value).ToLower ();
						if (_content.Keys.Contains (keyName)) {
                        Debug.LogError ("KEY:[" + keyName + "]in localization present");
							continue;
						}
						_content.Add (keyName, langValueNode.InnerText);                    
					}
				}
			}
		}
    }

    /// <summary>
    /// Localizes the specified value.
    /// </summary>
    public static string value(string key, string lang="")
    {
        if (!isInit)
        {
            init();
        }
        string res = string.Empty;
        // Example: value("Play") with language RU looks up ruplay. A missing or empty entry
        // returns a placeholder built from the current language even when lang was given, such as
        // [RUPlay] No Text defined.
        _content.TryGetValue(((lang!= string.Empty?lang:language) + key).ToLower(), out res);

        if (string.IsNullOrEmpty(res))
        {
            return "["+language+key + "] No Text defined";
        }

        return res;
    }
}
