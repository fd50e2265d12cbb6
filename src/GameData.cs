using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Data tables (Resources/Data/&lt;TypeName&gt;.json, JSON arrays), texts and the saved files in persistentDataPath.
/// </summary>
public static class GameData
{
    //Type → List<Type>
    public static Dictionary<Type, object> dataCache = new Dictionary<Type, object>();
    //Text key → text in GlobalManager.language; set to null to reload
    public static Dictionary<string, string> dicTextData;

    public static List<T> getAllData<T>()
    {
        object list;
        if (!dataCache.TryGetValue(typeof(T), out list))
        {
            TextAsset asset = Resources.Load<TextAsset>("Data/" + typeof(T).Name);
            list = asset == null ? new List<T>() : JsonConvert.DeserializeObject<List<T>>(asset.text);
            dataCache[typeof(T)] = list;
        }
        return (List<T>)list;
    }

    /// <summary>
    /// The row whose ID is id, null when there is none.
    /// </summary>
    public static T getSingleData<T>(int id) where T : class
    {
        PropertyInfo idProperty = typeof(T).GetProperty("ID");
        foreach (T row in getAllData<T>())
        {
            if ((int)idProperty.GetValue(row) == id)
            {
                return row;
            }
        }
        return null;
    }

    /// <summary>
    /// Text of key in the current language; the key itself when there is none.
    /// </summary>
    public static string getText(string key)
    {
        if (dicTextData == null)
        {
            dicTextData = new Dictionary<string, string>();
            TextAsset asset = Resources.Load<TextAsset>("Data/TextData");
            if (asset != null)
            {
                string column = GlobalManager.language.ToString();
                foreach (JObject row in JArray.Parse(asset.text))
                {
                    JToken text = row[column];
                    if (row["ID"] != null && text != null)
                    {
                        dicTextData[row["ID"].ToString()] = text.ToString();
                    }
                }
            }
        }
        string value;
        return dicTextData.TryGetValue(key, out value) ? value : key;
    }

    static string SavePath(Type type)
    {
        return Path.Combine(Application.persistentDataPath, type.Name + ".json");
    }

    /// <summary>
    /// Reads &lt;TypeName&gt;.json from persistentDataPath; null when missing.
    /// </summary>
    public static T getData<T>() where T : class
    {
        string path = SavePath(typeof(T));
        if (!File.Exists(path))
        {
            return null;
        }
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
    }

    public static void saveData<T>(T data)
    {
        File.WriteAllText(SavePath(typeof(T)), JsonConvert.SerializeObject(data, Formatting.Indented));
    }

    public static void initUserData()
    {
        if (getData<UserData>() == null)
        {
            saveData(new UserData());
        }
    }
}
