/*
 * Resolves slash-separated resource paths against a tree of named, serialized items rooted at the
 * item "Resources". GetItem lower-cases the path, strips leading and trailing slashes and descends
 * one segment per level, comparing names case-insensitively. GetResource reports failures through
 * a callback or the error log, and GetResourceItemAsObject and GetIconSpriteByMenuName return the
 * stored object or null. Awake makes the first manager to wake the static instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ResourceManager : MonoBehaviour
{
    public string fileName;
    /// <summary>
    /// A tree node: a name, an optional stored object and child nodes, searched in list order.
    /// </summary>
    [Serializable]
    public class ResourceUnorderedItem
    {
        public string resourceName;
        [SerializeField]
        private UnityEngine.Object rObject;
        [NonSerialized]
        public string resourcePath;
        [NonSerialized]
        public string assetName;

        private ItemResponse response;
        [SerializeField]
        public List<ResourceUnorderedItem> resourceList = new List<ResourceUnorderedItem>();

        public ResourceUnorderedItem(string _name, UnityEngine.Object _object)
        {
            resourceName = _name;
            rObject = _object;
        }
        public ResourceUnorderedItem()
        {
            resourceList = new List<ResourceUnorderedItem>();

            resourceName = string.Empty;
            rObject = null;
        }

        public UnityEngine.Object GetObject()
        {
            return rObject;
        }
        public ItemResponse GetItem(string _name)
        {
            // Example: "/Gui/Icons/Gun/" becomes "gui/icons/gun" and splits into gui, icons and
            // gun.
            _name = _name.ToLower();
            while (_name.StartsWith("/"))
            {
                _name = _name.Substring(1);
            }
            while (_name.EndsWith("/"))
            {
                _name = _name.Substring(0, _name.Length - 1);
            }
            string[] detailsNames = _name.Split('/');
            // An empty path after trimming means this node itself was asked for; it succeeds only
            // if it holds an object.
            if (detailsNames[0] == string.Empty)
            {
                if (rObject == null)
                {
                    return new ItemResponse()
                    {
                        responseType = ItemResponse.ResponseType.NullObject,
                        errMsg = "NullObject",
                        data = null
                    };
                }
                else
                {
                    return new ItemResponse()
                    {
                        responseType = ItemResponse.ResponseType.Ok,
                        errMsg = string.Empty,
                        data = this,
                        resourceType = rObject.GetType()
                    };
                }

            }
            // Only the first child whose lower-cased name equals the segment is followed; the
            // remaining segments are rejoined and looked up in that child, so "gui/icons/gun" asks
            // child "gui" for "icons/gun".
            foreach (var item in resourceList)
            {
                if (item.resourceName.ToLower() == detailsNames[0])
                {
                    string newName = string.Empty;
                    for (int i = 1; i < detailsNames.Length; i++)
                    {
                        newName += detailsNames[i];
                        newName += i < detailsNames.Length - 1 ? "/" : string.Empty;
                    }
                    return item.GetItem(newName);
                }
            }
            // No child matched: the error names only the segment that failed at this level.
            return new ItemResponse()
            {
                responseType = ItemResponse.ResponseType.WrongItemname,
                errMsg = "WrongResourceName: " + detailsNames[0],
                data = null
            };

        }

        public void LoadFromPath()
        {

        }
        public void SetUpFilePath()
        {

        }
        private void DebugOps(UnityEngine.Object _ob)
        {

        }

    }

    public struct ItemResponse
    {
        public string errMsg;
        public ResourceUnorderedItem data;
        public Type resourceType;
        public ResponseType responseType;
        public enum ResponseType { Ok, WrongItemname, NullObject }
    }

    public bool Initialized;
    public ResourceUnorderedItem resourceItems = new ResourceUnorderedItem("Resources", null);
    public static ResourceManager instance = null;

    /// <summary>
    /// Later managers leave instance unchanged, so lookups always go to the first one.
    /// </summary>
    void Awake()
    {

        if (instance == null)
        {
            Initialized = false;
            instance = this;
        }
    }
    void Start()
    {
        StartCoroutine(InitializeCoroutine());
    }
    System.Collections.IEnumerator InitializeCoroutine()
    {
        Initialized = true;

        yield break;
    }
    public void ErrorMessage(string _message)
    {

        Debug.LogError(_message);
    }

    /// <summary>
    /// The callback given here only logs, and any non-Ok response becomes null.
    /// </summary>
    public UnityEngine.Object GetResourceItemAsObject(string _name)
    {
        ItemResponse response = GetResource(_name, (string _error) =>
        {
            Debug.LogError("Can't load Resouce: " + _error);
        });
        if (response.responseType == ItemResponse.ResponseType.Ok)
        {
            return response.data.GetObject();
        }
        else
        {
            return null;
        }

    }

    /// <summary>
    /// Errors go to onError when given, otherwise to the log; the response is returned either way
    /// so callers can check responseType.
    /// </summary>
    public ItemResponse GetResource(string _name, Action<string> onError = null)
    {
        ItemResponse response = resourceItems.GetItem(_name);
        if (response.responseType != ItemResponse.ResponseType.Ok)
        {
            if (onError != null)
            {
                onError("Can't Load Resource " + _name);
            }
            else
            {
                Debug.LogError("Can't Load Resource " + _name);
            }

        }
        return response;
    }

    public Sprite GetIconSpriteByMenuName(string _name)
    {
        GameData gameData;

        // Reads game data from the main menu presenter, and if that throws, from
        // MainProcessLogic's post box instead.
        try
        {
            gameData = MainMenuView.instance.presenter.getGameData();
        }
        catch (Exception e)
        {
            gameData = MainProcessLogic.instance.postBox.gameData;
        }

        // A customization below 1 adds no suffix; customization 2 for weapon "pistol" looks up
        // "gui/controls/weaponIcons/pistol2".
        string customVersion = gameData.weapons[_name].customization < 1 ? string.Empty : gameData.weapons[_name].customization.ToString();

        Sprite ret = null;

        string spriteName = Defaults.ICON_RESOURCEROOTNAME + _name + customVersion;
        ResourceManager.ItemResponse res = ResourceManager.instance.GetResource(spriteName);
        if (res.responseType == ResourceManager.ItemResponse.ResponseType.Ok)
        {
            // Yields null if the stored object is not a Sprite.
            ret = res.data.GetObject() as Sprite;
        }
        else
        {
            Debug.LogError(res.errMsg);
        }

        return ret;
    }
}
