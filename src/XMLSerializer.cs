using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Writes objects as XML into Easy Save storage and reads them back.
/// </summary>
public static class XMLSerializer
{
    public static ES2Settings ES2Config = new ES2Settings();

    public static void Serialize(string path, object obj)
    {
        StringWriter writer = new StringWriter();
        new XmlSerializer(obj.GetType()).Serialize(writer, obj);
        ES2.Save(writer.ToString(), path, ES2Config);
    }

    public static T Deserialize<T>(string path)
    {
        return DeserializeFromText<T>(ES2.Load(path, ES2Config));
    }

    /// <summary>
    /// Reads an object from XML text rather than from storage.
    /// </summary>
    public static T DeserializeFromText<T>(string text)
    {
        return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(text));
    }
}
