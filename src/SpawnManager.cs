/*
 * Keeps up to maxEnemies enemies alive by spawning the enemy prefab at one of six spawn points
 * picked at random, with a cooldown between spawns. Each frame Update counts objects tagged Enemy,
 * spawns only if that count is below the cap and the cooldown has run out, then ticks the cooldown
 * down.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour {

        public GameObject enemy;
        public int maxEnemies;
        public Transform pos1;
        public Transform pos2;
        public Transform pos3;
        public Transform pos4;
        public Transform pos5;
        public Transform pos6;

            
        public float spawnTime;
        /// <summary>
        /// Frames-based cooldown before the next spawn; a spawn is allowed once it reaches zero or
        /// below.
        /// </summary>
        float counter = 0;
        GameObject[] enemies;

    void Update () {
        
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        if (enemies.Length < maxEnemies && counter <= 0)
        {
            // Integer Random.Range excludes its upper bound, so spnum is 1 to 6, one value per
            // spawn point.
            int spnum = Random.Range(1, 7);
            if (spnum == 1) {
                Instantiate (enemy, pos1.position, pos1.rotation);
                counter = spawnTime;
            }
            if (spnum == 2) {
                Instantiate (enemy, pos2.position, pos2.rotation);
                counter = spawnTime;
            }
            if (spnum == 3) {
                Instantiate (enemy, pos3.position, pos3.rotation);
                counter = spawnTime;
            }
            if (spnum == 4) {
                Instantiate (enemy, pos4.position, pos4.rotation);
                counter = spawnTime;
            }
            if (spnum == 5) {
                Instantiate (enemy, pos5.position, pos5.rotation);
                counter = spawnTime;
            }
            if (spnum == 6) {
                Instantiate (enemy, pos6.position, pos6.rotation);
                counter = spawnTime;
            }
        }
        // Drops 0.1 per frame rather than per second, so spawnTime 3 holds off the next spawn for
        // about 30 frames.
        if (counter > 0)
            counter -= 0.1f;
    }
}
