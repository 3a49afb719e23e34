using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Locator class servies as a substitute for static classes so that MonoBehaviour can use it properly.
/// <para>Any class that's Provided, can be Gotten by any other class so long as it's needed. </para> Services does not allow duplicate items.</summary>
public static class Locator
{
    //store the services in a list for later access
    private static List<MonoBehaviour> service = new List<MonoBehaviour>();

    /// <summary>
    /// Store the monobehaviour class within the locator for later access
    /// <para>Overwrite saves the old instance and replaces it with the new instance</para>
    /// <para>By default, overwrite is disabled. As a result, a class Type that is already stored is kept and the new instance is ignored. </para> 
    /// </summary>
    public static void Provide<T>(T service, bool overwrite = false) where T : MonoBehaviour
    {
        //if we choose to overwrite
        if (overwrite)
        {
            Overwrite(service);
        }

        else if (!Locator.service.Contains(service) && !ContainsTypeOf<T>())
        {
            Locator.service.Add(service);
        }
    }

    /// <summary>
    /// Accept monobehaviour exclusively
    /// <para>If the monobehaviour does not exist, Provide it in the locator</para>
    /// <para>If the monobehaviour exists, overwrite it with the new instance</para>
    /// </summary>
    private static void Overwrite<T>(T service) where T : MonoBehaviour
    {
        //if the class Type has not being stored yet add it instead
        if (!ContainsTypeOf<T>())
        {
            Locator.service.Add(service);
            return;
        }

        //retrieve the index of the class
        int index = IndexOf<T>();

        //if index is empty, return
        if (index == -1) return;

        //otherwise overwrite
        Locator.service[index] = service;
    }

    /// <summary>
    /// Checks if the service list contains the specified classType
    /// <para>Null checking provided</para>
    /// </summary>
    public static bool ContainsTypeOf<T>() where T : MonoBehaviour
    {
        //if the service list is empty, return false
        if (service == null)
            return false;

        //otherwise, go through the whole list
        foreach (var item in service)
        {
            //if we found a match return true
            if (item.GetType() == typeof(T))
                return true;
        }

        //otherwise we havent find any matches
        return false;
    }

    /// <summary>
    /// Returns the index of the class we want to find in the service list
    /// <para> Only returns, if the class has a match in the list </para>
    /// <para> Null checking provided </para>
    /// </summary>
    public static int IndexOf<T>() where T : MonoBehaviour
    {
        //if the service list is empty, return -1
        if (service == null)
            return -1;

        //otherwise, go through the whole list
        for (int i = 0; i < service.Count; i++)
        {
            //if we found a match return its index
            if (service[i].GetType() == typeof(T))
                return i;
        }

        //otherwise we havent find any matches return -1
        return -1;
    }

    /// <summary>
    /// Get the class monobehaviour from the locator.
    /// </summary>
    public static T Get<T>() where T : MonoBehaviour
    {
        return Find<T>();
    }

    /// <summary>
    /// Find the class monobehaviour from the srervice list property
    /// <para> Returns the service if we find a match </para>
    /// <para>Return null if we dont find match in the service list </para> 
    /// </summary>
    private static T Find<T>() where T : MonoBehaviour
    {
        if (service == null) return null;

        foreach (var item in service)
        {
            if (item.GetType() == typeof(T))
            {
                return (T)item;
            }
        }

        return null;

    }

    /// <summary>
    /// Debug: prints all the found services that are stored in Locator.
    /// <para>Visual feedback in the console that compile corresponding data to where the error originated from, for easy debugging.</para> 
    /// </summary>
    public static void PrintAllServices(Object requestedby)
    {
        if (service == null)
        {
            Debug.Log("<color=cyan>Locator.PrintAllServices().services: " + "EMPTY" + "</color>" + "\n", requestedby);
            return;
        }

        Debug.LogFormat(requestedby, "<color=cyan>Locator.PrintAllServices().requestedBy: {0}</color>" + "\n", requestedby);

        for (int i = 0; i < service.Count; i++)
        {
            Debug.LogFormat(service[i], "<color=blue>Locator.PrintAllServices().services: {0}</color>" + "\n", service[i]);
        }

    }
}
