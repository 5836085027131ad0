/*
 * Serializable pair of a level name and its map lock state.
 */
using UnityEngine;

namespace solneZo
{
    [System.Serializable]
    public class MapLockClass
    {
        public string level;
        public int maplockstate;
    }

}
