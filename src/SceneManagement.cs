using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Short hands for the SceneManager: the active scene and loading by name or build index.
/// </summary>
public static class SceneManagement
{
    public static Scene Active { get { return SceneManager.GetActiveScene(); } }
    public static string Name { get { return Active.name; } }
    public static int Index { get { return Active.buildIndex; } }
    public static int MenuIndex { get { return SceneUtility.GetBuildIndexByScenePath("Menu"); } }

    /// <summary>
    /// N while the active scene is "LevelN" (Level0 is the tutorial), -1 in any other scene.
    /// </summary>
    public static int LevelIndex
    {
        get
        {
            int index;
            if (Name.StartsWith("Level") && int.TryParse(Name.Substring(5), out index))
            {
                return index;
            }
            return -1;
        }
    }

    public static void Load(string name)
    {
        SceneManager.LoadScene(name);
    }

    public static AsyncOperation LoadAsync(string name)
    {
        return SceneManager.LoadSceneAsync(name);
    }

    public static AsyncOperation LoadAsync(int buildIndex)
    {
        return SceneManager.LoadSceneAsync(buildIndex);
    }
}
