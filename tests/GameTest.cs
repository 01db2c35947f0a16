/*
 * Shared base for the xunit tests. Each test gets its own prefs file through UNITY_PLAYERPREFS, a
 * reset engine host, log and scene-load lists filled from EngineHost events, and freshly loaded
 * unlock and game data. Dispose undoes these steps and deletes the file. Start loads a scene, and
 * Play feeds a newline-separated script to a Runner one command at a time. Tests run one at a
 * time, because they share process-wide state such as the environment variable and the singletons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A GUID in the name keeps each test instance's prefs apart from every other test's; Dispose
    /// deletes the file.
    /// </summary>
    readonly string m_prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    /// <summary>
    /// One writer serves every Play call in a test, so Play returns the output of all scripts run
    /// so far, not just the latest one.
    /// </summary>
    readonly StringWriter m_output = new StringWriter();
    protected readonly List<string> log = new List<string>();
    protected readonly List<string> scenes = new List<string>();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", m_prefsFile);
        EngineHost.Reset();
        EngineHost.LogWritten += log.Add;
        EngineHost.SceneLoaded += scenes.Add;
        UnlockManager.instance.loadData();
        GameData.Instance.loadDatas();
    }

    public void Dispose()
    {
        // Removing the same method group works because delegates with the same target and method
        // compare equal; otherwise the lists of a finished test would keep growing.
        EngineHost.LogWritten -= log.Add;
        EngineHost.SceneLoaded -= scenes.Add;
        EngineHost.Reset();
        // Some shop tests turn this on; it is switched off here so a later test starts with unpaid
        // purchases.
        PluginManager.Instance.StoreAnswersPaid = false;
        File.Delete(m_prefsFile);
    }

    protected void Start(string scene)
    {
        Runner.Start(scene);
    }

    protected string Play(string script)
    {
        // A new Runner is made for each script, but every runner writes into the same output.
        var runner = new Runner(m_output);
        foreach (var line in script.Split('\n'))
        {
            runner.Execute(line);
        }
        // This scans the whole test log, including lines written during Start and earlier Play
        // calls, and fails the test on any line containing "Exception".
        Assert.DoesNotContain(log, line => line.Contains("Exception"));
        return m_output.ToString();
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected string ActiveScene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }
}
