// Base of the tests: each test starts the program anew through the host, with its own data folder,
// and reads what the game printed.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string m_strData = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private readonly TextWriter m_OldOut = Console.Out;
    private StringWriter m_Out = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(m_Out);
    }

    /// <summary>What the game printed since the last call.</summary>
    protected string Printed()
    {
        string s = m_Out.ToString();
        m_Out = new StringWriter();
        Console.SetOut(m_Out);
        return s;
    }

    /// <summary>Starts the program and waits through the logo and the loading bar to the menu.</summary>
    protected void StartToMenu()
    {
        Host.Boot(m_strData);
        Host.Wait(6f);
        Assert.Equal(TheStringDefine.SCENE_MENU, EngineHost.ActiveScene);
    }

    protected static void Click(string pName) { Assert.True(Host.Click(pName), "no active button " + pName); }

    protected static string TextOf(string pName) { return Host.Find(pName).GetComponent<Text>().text; }

    protected static bool Shown(string pName) { return Host.Find(pName) != null; }

    public void Dispose()
    {
        AppStore.s_bPaysForTest = false;
        Console.SetOut(m_OldOut);
        if (Directory.Exists(m_strData)) Directory.Delete(m_strData, true);
    }
}
