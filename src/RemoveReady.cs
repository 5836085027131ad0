/*
 * Destroys its game object removeTime seconds after the object starts.
 */
using UnityEngine;
namespace solneZo

{ 
    public class RemoveReady : MonoBehaviour
    {
        public float removeTime = 1f;
        
        void Start()
        {
            Destroy(gameObject, removeTime);
        }
    }
    }
