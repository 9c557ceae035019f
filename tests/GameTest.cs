using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine and the host's scenes, with the console captured.
/// The game's own statics that outlive a scene are put back as a fresh start would have them.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly string Data = Path.Combine(Path.GetTempPath(), "armyshooter-tests");
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Data);
        EngineHost.Reset();
        UnityEngine.Random.InitState(7);
        MainMenu.firstcheck = false;
        GunSelectionScript.TotalAmount = 1000;
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        MainAdsManagerController.instance?.removeall_rewardevent();
        Console.SetOut(Output);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>The shipped settings with some elements changed, written to a file; returns its link.</summary>
    protected static string Settings(params (string element, string value)[] changes)
    {
        var doc = XDocument.Load(Path.Combine(Path.GetDirectoryName(typeof(ReaderXMLController).Assembly.Location), "AdsSettings.xml"));
        foreach (var (element, value) in changes) doc.Root.Element(element).Value = value;
        string path = Path.Combine(Data, Guid.NewGuid() + ".xml");
        Directory.CreateDirectory(Data);
        doc.Save(path);
        return "file://" + path;
    }

    /// <summary>Starts the program as the host does: the splash, then the title menu.</summary>
    protected void StartGame(string link = null) => Program.Start(link);

    /// <summary>Starts the program and goes straight to a scene of the build.</summary>
    protected void Open(string scene, string link = null)
    {
        StartGame(link);
        SceneManager.LoadScene(scene);
        EngineHost.Step(Program.Frame);
    }

    protected static void Run(params string[] commands) { foreach (var c in commands) Program.Execute(c); }
    protected static GameObject Find(string name) => EngineHost.SceneObjects().First(g => g.name == name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static bool On(string name) => Find(name).activeSelf;
    protected string Printed => Output.ToString();
}
