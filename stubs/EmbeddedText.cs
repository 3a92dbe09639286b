// Support for the SDK stand-ins (no outside product): the plain data files shipped inside the Game assembly as embedded
// resources (src/Resources/Localization.tsv for I2, src/Resources/unibillInventory.json for Unibill), which a Unity
// build would hold as assets. The host registers unibillInventory.json in Resources from here.
using System.IO;

/// <summary>The text of the data files embedded in the Game assembly.</summary>
public static class EmbeddedText
{
    /// <summary>The file's text by its logical name (e.g. "unibillInventory.json"); null when there is none.</summary>
    public static string Read(string logicalName)
    {
        using (Stream stream = typeof(EmbeddedText).Assembly.GetManifestResourceStream(logicalName))
        {
            if (stream == null) return null;
            using (StreamReader reader = new StreamReader(stream)) return reader.ReadToEnd();
        }
    }
}
