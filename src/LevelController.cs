/*
 * Spawns a fixed number of zombies over time. Start launches SpawnZombies, which on each pass
 * picks one of six prefabs at random. The chosen enemy appears at a random spawnPoint, or at
 * creepingZombieSpawn for the creeping type. The coroutine then waits second seconds before the
 * next spawn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    public GameObject zombie1;
    public GameObject zombie2;
    public GameObject zombie3;
    public GameObject zombie4;
    public GameObject ZombieTorch;
    public GameObject creepingZombie;
    /// <summary>
    /// Delay between spawns in seconds, passed to the coroutine as a float.
    /// </summary>
    int second = 2;
    /// <summary>
    /// Spawn counter kept as a field; nothing resets it, so this component spawns one batch only.
    /// </summary>
    int i;
    int randomTransform;
    int random;
    public Transform[] spawnPoint;
    public Transform creepingZombieSpawn;

    void Start()
    {
        StartCoroutine(SpawnZombies(second));
    }
    IEnumerator SpawnZombies(float second)
    {
        // Each case increments i after its wait, so the loop ends after 200 spawns, about 400
        // seconds of scaled time with the default delay of 2.
        while (i < 200)
        {
            // The integer overload excludes its maximum, so random is 1 to 6 and every case can
            // run. Random.Range(0, 4) likewise gives 0 to 3, so spawnPoint needs at least four
            // entries.
            random = Random.Range(1, 7);

            switch (random)
            {
                case 1:
                    randomTransform = Random.Range(0, 4);
                    Instantiate(zombie1, spawnPoint[randomTransform].position, Quaternion.identity);
                    yield return new WaitForSeconds(second);
                    i++;
                    break;

                case 2:
                    randomTransform = Random.Range(0, 4);
                    Instantiate(zombie2, spawnPoint[randomTransform].position, Quaternion.identity);
                    yield return new WaitForSeconds(second);
                    i++;
                    break;

                case 3:
                    randomTransform = Random.Range(0, 4);
                    Instantiate(zombie3, spawnPoint[randomTransform].position, Quaternion.identity);
                    yield return new WaitForSeconds(second);
                    i++;
                    break;

                case 4:
                    Instantiate(creepingZombie, creepingZombieSpawn.position, Quaternion.identity);
                    yield return new WaitForSeconds(second);
                    i++;
                    break;

                case 5:
                    randomTransform = Random.Range(0, 4);
                    Instantiate(zombie4, spawnPoint[randomTransform].position, Quaternion.identity);
                    yield return new WaitForSeconds(second);
                    i++;
                    break;

                case 6:
                    randomTransform = Random.Range(0, 4);
                    Instantiate(ZombieTorch, spawnPoint[randomTransform].position, Quaternion.identity);
                    yield return new WaitForSeconds(second);
                    i++;
                    break;
            }
        }
    }
}
