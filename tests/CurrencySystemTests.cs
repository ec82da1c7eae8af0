using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static state and the save file lies in the current folder, so tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CurrencySystemTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own empty folder and no
    /// save file left by another test.
    /// </summary>
    private readonly string _Folder = Directory.CreateTempSubdirectory().FullName;
    private readonly List<GameObject> _Scenes = new List<GameObject>();
    /// <summary>
    /// Totals in the order the event fired. The currency type is dropped because every test here
    /// uses Basic.
    /// </summary>
    private readonly List<float> _Changes = new List<float>();

    public CurrencySystemTests()
    {
        // ES2 paths are relative, so this decides where saves and loads happen.
        Environment.CurrentDirectory = _Folder;
        CurrencySystem.OnCurrencyOwnedChanged += OnChanged;
    }

    public void Dispose()
    {
        // The event is static, so a handler left attached would keep recording into this disposed
        // instance during later tests.
        CurrencySystem.OnCurrencyOwnedChanged -= OnChanged;
        // The live component list is static, so scenes left alive would show up in the next test's
        // FindObjectsOfType and count as an existing system.
        _Scenes.ForEach(UnityEngine.Object.DestroyImmediate);
        GUI.pointerPress = null;
        Screen.width = 640;
        // Moves the current folder out of _Folder before deleting it.
        Environment.CurrentDirectory = Path.GetTempPath();
        Directory.Delete(_Folder, true);
    }

    private void OnChanged(CurrencyType type, float total)
    {
        _Changes.Add(total);
    }

    private CurrencySystem StartScene()
    {
        GameObject scene = new GameObject();
        _Scenes.Add(scene);
        return scene.AddComponent<CurrencySystem>();
    }

    private static float Saved()
    {
        // Throws if the save file holds no Basic entry.
        return XMLSerializer.Deserialize<SerializableDictionary<CurrencyType, float>>("currencySetting.xml")[CurrencyType.Basic];
    }

    private static void Press(CurrencySystem system, float x, float y)
    {
        GUI.pointerPress = (x, y);
        system.gameObject.SendMessage("OnGUI");
        // Clearing the press after the single frame keeps later OnGUI calls from seeing it.
        GUI.pointerPress = null;
    }

    [Fact]
    public void StartLoadsDefaultsAndSavesThemThenLoadsTheSaveFile()
    {
        StartScene();
        Assert.Equal(0, CurrencySystem.CurrencyOwned(CurrencyType.Basic));
        Assert.True(File.Exists("currencySetting.xml"));

        CurrencySystem.AddCurrency(CurrencyType.Basic, 700);
        // Without destroying the first scene, the second start would meet an existing system; the
        // 700 must come back from the file.
        UnityEngine.Object.DestroyImmediate(_Scenes[0]);
        StartScene();
        Assert.Equal(700, CurrencySystem.CurrencyOwned(CurrencyType.Basic));
    }

    [Fact]
    public void SecondCurrencySystemIsDestroyed()
    {
        StartScene();
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            StartScene();
        }
        finally
        {
            // Restored in finally because Debug.Log writes to Console, and a throw must not leave
            // the output captured.
            Console.SetOut(console);
        }

        Assert.Contains("More than 1 currency system is not allowed", log.ToString());
        UnityEngine.Object[] left = UnityEngine.Object.FindObjectsOfType(typeof(CurrencySystem));
        Assert.Single(left);
        // The first system is the one that survives.
        Assert.Same(_Scenes[0], ((CurrencySystem)left[0]).gameObject);
    }

    [Fact]
    public void AddCurrencyAddsFiresTheTotalAndSaves()
    {
        StartScene();
        CurrencySystem.AddCurrency(CurrencyType.Basic, 200);
        CurrencySystem.AddCurrency(CurrencyType.Basic, 50);

        Assert.Equal(250, CurrencySystem.CurrencyOwned(CurrencyType.Basic));
        Assert.Equal(new List<float> { 200, 250 }, _Changes);
        Assert.Equal(250, Saved());
    }

    [Fact]
    public void ReduceCurrencySpendsOnlyWhatIsOwned()
    {
        StartScene();
        CurrencySystem.AddCurrency(CurrencyType.Basic, 300);
        _Changes.Clear();

        // 301 is one more than the 300 owned, so nothing is spent and no event fires.
        Assert.False(CurrencySystem.IsEnoughCurrency(CurrencyType.Basic, 301));
        Assert.False(CurrencySystem.ReduceCurrency(CurrencyType.Basic, 301));
        Assert.Equal(300, CurrencySystem.CurrencyOwned(CurrencyType.Basic));
        Assert.Empty(_Changes);

        Assert.True(CurrencySystem.IsEnoughCurrency(CurrencyType.Basic, 300));
        Assert.True(CurrencySystem.ReduceCurrency(CurrencyType.Basic, 300));
        Assert.Equal(0, CurrencySystem.CurrencyOwned(CurrencyType.Basic));
        Assert.Equal(new List<float> { 0 }, _Changes);
        Assert.Equal(0, Saved());
    }

    [Fact]
    public void DebugButtonsAddAndTakeAndAreDoubledOnWideScreens()
    {
        CurrencySystem system = StartScene();
        system.useDebugMode = true;

        Press(system, 310, 40);
        Assert.Equal(500, CurrencySystem.CurrencyOwned(CurrencyType.Basic));
        Press(system, 310, 110);
        Assert.Equal(0, CurrencySystem.CurrencyOwned(CurrencyType.Basic));

        // At width 320 the point (310,40) no longer adds anything, while (160,20) adds the same
        // 500.
        Screen.width = 320;
        Press(system, 310, 40);
        Assert.Equal(0, CurrencySystem.CurrencyOwned(CurrencyType.Basic));
        Press(system, 160, 20);
        Assert.Equal(500, CurrencySystem.CurrencyOwned(CurrencyType.Basic));

        system.useDebugMode = false;
        // With debug mode off, the same press changes nothing.
        Press(system, 160, 20);
        Assert.Equal(500, CurrencySystem.CurrencyOwned(CurrencyType.Basic));
    }

    [Fact]
    public void SerializableDictionaryRoundTripsAndRejectsADuplicateKey()
    {
        SerializableDictionary<string, float> written = new SerializableDictionary<string, float> { { "a", 1.5f }, { "b", 2 } };
        XMLSerializer.Serialize("dictionary.xml", written);
        Assert.Equal(written, XMLSerializer.Deserialize<SerializableDictionary<string, float>>("dictionary.xml"));

        Assert.Empty(XMLSerializer.DeserializeFromText<SerializableDictionary<string, float>>("<dictionary />"));

        string item = "<item><key><string>a</string></key><value><float>1</float></value></item>";
        // XmlSerializer reports the repeated key as an InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => XMLSerializer.DeserializeFromText<SerializableDictionary<string, float>>("<dictionary>" + item + item + "</dictionary>"));
    }
}
