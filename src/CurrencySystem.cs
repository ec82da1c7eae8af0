/*
 * Keeps a shared table of how much of each currency type is held, stored as XML through a
 * dictionary that can serialize itself. A CurrencySystem component that finds no other one becomes
 * the instance. It starts every type at zero, then loads the saved table or, when there is none,
 * the bundled default asset. The static add and reduce methods change the table, raise
 * OnCurrencyOwnedChanged with the new total and save at once. Save and Load read
 * _Instance.savePath, so they need that Awake to have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[System.Xml.Serialization.XmlRootAttribute("dictionary")]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey,TValue>, System.Xml.Serialization.IXmlSerializable
{
    #region IXmlSerializable Members
    public System.Xml.Schema.XmlSchema GetSchema()
    {
        return null;
    }

    /// <summary>
    /// Reads the layout WriteXml writes: a wrapper holding item elements, each with key then value.
    /// Entries are added to the current contents, and a repeated key makes Add throw.
    /// </summary>
    public void ReadXml(System.Xml.XmlReader reader)
    {
        System.Xml.Serialization.XmlSerializer keySerializer = new System.Xml.Serialization.XmlSerializer(typeof(TKey));
        System.Xml.Serialization.XmlSerializer valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TValue));

        // An empty wrapper such as <dictionary /> has no end tag, so returning here skips the
        // final ReadEndElement.
        bool wasEmpty = reader.IsEmptyElement;
        reader.Read();

        if (wasEmpty)
            return;

        while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
        {
            reader.ReadStartElement("item");

            reader.ReadStartElement("key");
            TKey key = (TKey)keySerializer.Deserialize(reader);
            reader.ReadEndElement();

            reader.ReadStartElement("value");
            TValue value = (TValue)valueSerializer.Deserialize(reader);
            reader.ReadEndElement();

            this.Add(key, value);

            reader.ReadEndElement();
            // Skips whitespace so the loop test sees either the next item or the wrapper's end
            // tag.
            reader.MoveToContent();
        }
        reader.ReadEndElement();
    }

    public void WriteXml(System.Xml.XmlWriter writer)
    {
        // Mapping the empty prefix to no namespace keeps xmlns declarations off each key and
        // value.
        System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
        ns.Add(string.Empty, string.Empty);

        System.Xml.Serialization.XmlSerializer keySerializer = new System.Xml.Serialization.XmlSerializer(typeof(TKey));
        System.Xml.Serialization.XmlSerializer valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TValue));

        foreach (TKey key in this.Keys)
        {
            writer.WriteStartElement("item");

            writer.WriteStartElement("key");
            keySerializer.Serialize(writer, key, ns);
            writer.WriteEndElement();

            writer.WriteStartElement("value");
            valueSerializer.Serialize(writer, this[key], ns);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
    #endregion

}

[Serializable]
public enum CurrencyType
{
    Basic,
}

public class CurrencySystem : MonoBehaviour
{
    private static CurrencySystem _Instance;

    public bool useDebugMode;

    public string defaultSettingPath = "xml/currencySystem/defaultCurrencySetting";
    public string savePath = "currencySetting.xml";
    /// <summary>
    /// Static, so every caller shares one table; Load and LoadDefaultSettings swap in a new object
    /// instead of editing this one.
    /// </summary>
    private static SerializableDictionary<CurrencyType, float> _CurrencyOwned = new SerializableDictionary<CurrencyType, float>();
    private static string _DefaultSettingPath;


    public static event Action<CurrencyType, float> OnCurrencyOwnedChanged;

    private void Awake()
    {
        // The count includes this component, so any other CurrencySystem present removes this
        // GameObject at once.
        if (FindObjectsOfType(typeof(CurrencySystem)).Length > 1)
        {
            Debug.Log("More than 1 currency system is not allowed");
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            _Instance = this;
            _DefaultSettingPath = defaultSettingPath;
        }

        DontDestroyOnLoad(this);

        //Load/Initialize default setting
        // Every currency starts at zero so lookups never miss a key, but a loaded file replaces
        // this whole dictionary, so a type missing from the file makes later lookups throw.
        foreach (CurrencyType currencyType in Enum.GetValues(typeof(CurrencyType)))
        {
            _CurrencyOwned[currencyType] = 0;
        }
        // Defaults are used only when no save exists, and LoadDefaultSettings saves them so the
        // next start finds a file.
        if (!Load())
        {
            LoadDefaultSettings();
        }
    }

    /// <summary>
    /// Save currency setting
    /// </summary>
    public static void Save()
    {
        XMLSerializer.Serialize(_Instance.savePath, _CurrencyOwned);
    }

    /// <summary>
    /// Load currency setting
    /// </summary>
    public static bool Load()
    {
        if (ES2.Exists(_Instance.savePath, XMLSerializer.ES2Config))
        {
            _CurrencyOwned = XMLSerializer.Deserialize<SerializableDictionary<CurrencyType, float>>(_Instance.savePath);
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void LoadDefaultSettings()
    {
        // With no TextAsset at that path, targetFile is null and reading its text throws.
        TextAsset targetFile = Resources.Load(_DefaultSettingPath) as TextAsset;
        _CurrencyOwned = XMLSerializer.DeserializeFromText<SerializableDictionary<CurrencyType, float>>(targetFile.text);

        Save();
    }

    public static void AddCurrency(CurrencyType type, float amount)
    {
        // A type missing from the table throws before anything changes. With 100 owned, adding 500
        // gives 600 and listeners get (Basic, 600); a negative amount lowers the total.
        _CurrencyOwned[type] = _CurrencyOwned[type] + amount;

        if (OnCurrencyOwnedChanged != null)
        {
            OnCurrencyOwnedChanged(type, _CurrencyOwned[type]);
        }

        Save();
    }

    public static bool ReduceCurrency(CurrencyType type, float amount)
    {
        // With 300 owned, reducing by 500 returns false with no event and no save; with 500 owned
        // it leaves 0 and returns true.
        bool isEnough = IsEnoughCurrency(type, amount);

        if (isEnough)
        {
            _CurrencyOwned[type] = _CurrencyOwned[type] - amount;

            if (OnCurrencyOwnedChanged != null)
            {
                OnCurrencyOwnedChanged(type, _CurrencyOwned[type]);
            }

            Save();
        }

        return isEnough;
    }
	
	/// <summary>
	/// To check any currency owned is enough.
	/// </summary>
	/// <returns><c>true</c>, if enough currency was ised, <c>false</c> otherwise.</returns>
	public static bool IsEnoughCurrency(CurrencyType type, float targetAmount)
    {
        // Equal counts as enough, so ReduceCurrency can bring a balance to exactly zero.
        if (_CurrencyOwned[type] >= targetAmount)
        {
            return true;
        }

        return false;
    }


    private void OnGUI()
    {
        if (useDebugMode)
        {
            // Screens wider than 320 pixels double each rectangle: the first button moves from
            // 150,15 at 90 by 25 to 300,30 at 180 by 50.
            int guiSizeFactor = (Screen.width > 320) ? 2 : 1;
            if (GUI.Button(new Rect(150 * guiSizeFactor, 15 * guiSizeFactor, 90 * guiSizeFactor, 25 * guiSizeFactor), "+B.Coin"))
            {
                AddCurrency(CurrencyType.Basic, 500);
                Save();
            }

            if (GUI.Button(new Rect(150 * guiSizeFactor, 50 * guiSizeFactor, 90 * guiSizeFactor, 25 * guiSizeFactor), "-B.Coin"))
            {
                ReduceCurrency(CurrencyType.Basic, 500);
                Save();
            }
        }
    }

    /// <summary>
    /// Throws for a type absent from the loaded table.
    /// </summary>
    public static float CurrencyOwned(CurrencyType type)
    {
        return _CurrencyOwned[type];
    }
}
