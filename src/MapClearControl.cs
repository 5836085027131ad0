/*
 * Spawns the map prefab chosen on the selection screen. It reads "mapInt", which MapSelect.SetInt
 * writes as 1 to 6, and instantiates Maps[value - 1] at this object's position and rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace solneZo
{
    public class MapClearControl : MonoBehaviour
    {
        int Whatmap;
        [Tooltip("맵 순서대로 넣자 쫌")]
        public GameObject[] Maps;

        // Use this for initialization
        private void Awake()
        {
            // Values 1 to 6 map to indices 0 to 5, so 3 spawns Maps[2]; 0 or any other value
            // spawns nothing.
            Whatmap = PlayerPrefs.GetInt("mapInt");

            if (Whatmap == 1)
            {
                StartCoroutine(SpawnMap(0));
            }
            else if (Whatmap == 2)
            {
                StartCoroutine(SpawnMap(1));
            }
            else if (Whatmap == 3)
            {
                StartCoroutine(SpawnMap(2));
            }
            else if (Whatmap == 4)
            {
                StartCoroutine(SpawnMap(3));
            }
            else if (Whatmap == 5)
            {
                StartCoroutine(SpawnMap(4));
            }
            else if (Whatmap == 6)
            {
                StartCoroutine(SpawnMap(5));
            }
        }

        /// <summary>
        /// Unity runs a coroutine up to its first yield inside StartCoroutine, so the map already
        /// exists when Awake returns.
        /// </summary>
        IEnumerator SpawnMap(int index)
        {
            Instantiate(Maps[index], transform.position, transform.rotation);
            yield return null;
        }
    }
}
