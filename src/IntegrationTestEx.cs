/*
 * Wraps Unity integration test reporting so both pass and fail show the expected and received
 * values.
 */
using System;
using UnityEngine;

public static class IntegrationTestEx
{
    public static void ReportIfPasses(object expected, object actual, bool passed)
    {
	var report = String.Format("Expected: {0}\nReceived: {1}\n", expected, actual);
	if (passed)
	{
	    Debug.Log(report);
	    IntegrationTest.Pass();
	}
	else
	{
	    IntegrationTest.Fail(report);
	}
    }

    public static void PassIfEqual(object expected, object actual)
    {
	// expected must not be null, since its Equals is called.
	ReportIfPasses(expected, actual, expected.Equals(actual));
    }
}
