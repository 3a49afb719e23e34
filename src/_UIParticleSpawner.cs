using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _UIParticleSpawner : MonoBehaviour {

    [Header("Particle Prefabs")]
    // this is an array of all the particles that we might instantiate
    public GameObject[] particleList;

    // this is an internal array that uses the array from above
    public GameObject[] particleInternalList;

    // we need a timer that acts like a stop-watch
    [Header("Current Spawn Time")]
    public float timer;

    [Tooltip("Assign the Spawn times in an ascendant order")]
    [Header("Particles spawn time and Destroy time")]
    // each element in this array is a spacing between spawned particles
    public float[] particleSpawnTime;
    // we put a destroy time for each different particle asset
    public float[] particleDestroyTime;

    [Tooltip("Assign the transforms and remember to use the same ammount of array values")]
    [Header("Spawn Positions")]
    // this contains the specific positions that we need such that the particles appear
    public Transform[] customPositions;

    // we then assign a number for which specific particle that we are currently dealing with
    public int currentObj;

    void Start()
    {
        // the particleInternalList will contain a number of elements equal to the number of elements
        // that were defined in the ParticleList array
        particleInternalList = new GameObject [ particleList.Length ];

        // display them
        StartCoroutine(ParticleCoroutine());
    }

    // create a coroutine that can be halted and then started again
    IEnumerator ParticleCoroutine()
    {
        timer = timer + Time.deltaTime;

        if (currentObj < particleList.Length)
        {
            if (timer >= particleSpawnTime[ currentObj ])
            {

                // since we instantiate a particle, we have to assign it to the particleInternalList

                particleInternalList[currentObj] = Instantiate(particleList[currentObj], customPositions[currentObj].position, customPositions[currentObj].rotation);

                // since this is happening and has a destroy time, we need to destroy the duplicates of the particles before we instantiate them again

                Destroy(particleInternalList[currentObj], particleDestroyTime[ currentObj ] );

                // we now highlight a next particle                
                currentObj = currentObj + 1;

                

            } 

            yield return 0;
            // this recalls the couroutine on the next frame
            StartCoroutine(ParticleCoroutine());

        }
       
    }
}
