using UnityEngine;

namespace solneZo.Type
{
    /// <summary>
    /// One car of the garage. Serializable so the items array shows in the inspector.
    /// </summary>
    [System.Serializable]
    public class CarItem
    {
        /// <summary>
        /// The icon's name is the key the car's lock state is saved under.
        /// </summary>
        public Transform itemIcon;
        public int price;
        /// <summary>
        /// 1 means owned.
        /// </summary>
        public int lockState;
    }

}
