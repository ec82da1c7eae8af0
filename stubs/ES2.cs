// Replacement for Easy Save 2, an asset-store plug-in that no registry serves: only the members
// called, storing each saved value as a file at its path, relative to the current folder.
using System.IO;

public class ES2Settings
{
}

public static class ES2
{
    public static bool Exists(string path, ES2Settings settings)
    {
        return File.Exists(path);
    }

    public static void Save(string data, string path, ES2Settings settings)
    {
        File.WriteAllText(path, data);
    }

    public static string Load(string path, ES2Settings settings)
    {
        return File.ReadAllText(path);
    }
}
