using System.Collections;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine, with no services in the Locator and no signed-in player.</summary>
public abstract class TestBase
{
    protected TestBase()
    {
        Host.Reset();
        ((IList)typeof(Locator).GetField("service", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        typeof(PlayGamesPlatform).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Social.Active = null;
    }

    /// <summary>Adds a component to a new object as the scene loader does: fields are set before Awake.</summary>
    protected static T Make<T>(string name, params object[] fields) where T : Component
    {
        T c = null;
        Host.Build(() =>
        {
            c = new GameObject(name).AddComponent<T>();
            for (int i = 0; i < fields.Length; i += 2) Host.Set(c, (string)fields[i], fields[i + 1]);
        });
        return c;
    }

    protected static void NoErrors() { Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:")); }
}
