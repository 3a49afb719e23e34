/*
 * Tallies one group placement: the parent used, plus created and uncreated counts.
 */
using UnityEngine;

public class PlacedInSceneResults
{
    public GameObject parent;
    public int objectsCreated;
    public int objectsNotCreated;
}
