// Stands in for Unity Test Tools' IntegrationTest: Pass and Fail record and log the running test's result.
using UnityEngine;

public static class IntegrationTest
{
    /// <summary>
    /// The last result: "Passed", or "Failed: " and the reason.
    /// </summary>
    public static string Result;

    public static void Pass()
    {
	Result = "Passed";
	Debug.Log("Integration test passed");
    }

    public static void Fail(string reason)
    {
	Result = "Failed: " + reason;
	Debug.LogError("Integration test failed: " + reason);
    }
}
