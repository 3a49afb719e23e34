// Stands in for the SplitForce SDK: no server, so Init fails with an error message and there are no
// experiments.
using System;
using System.Collections;
using UnityEngine;

namespace UnitySplitForce
{
    public class SFManager
    {
        private static SFManager s_Instance;

        public static SFManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new SFManager();
                }
                return s_Instance;
            }
        }

        public Action<bool, Hashtable> initCallback;

        public static void Init(string appId, string appKey)
        {
            Debug.Log("SFManager.Init " + appId);
            Hashtable additionalData = new Hashtable();
            additionalData["errorMessage"] = "no server";
            Instance.initCallback(true, additionalData);
        }

        public SFVariation getExperiment(string name)
        {
            return null;
        }
    }

    public class SFVariation
    {
        public void trackGoal(string goal)
        {
        }

        public void endVariation()
        {
        }
    }
}
