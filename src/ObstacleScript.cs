using UnityEngine;
namespace solneZo
{
    public class ObstacleScript : MonoBehaviour
    {
        public Transform hitEffect;
        public int damage = 1;
        public float randomRotation = 360;
        public bool removeOnHit;

        PlayerCar PCar;
        MeshRenderer MRend;

        void Start()
        {
            // Replaced on each trigger; at start it is only set when this object itself has a
            // PlayerCar.
            PCar = GetComponent<PlayerCar>();

            // A random yaw within plus or minus randomRotation; the default of 360 allows any
            // heading.
            transform.eulerAngles += Vector3.up * Random.Range(-randomRotation, randomRotation);
        }

        void OnTriggerEnter(Collider other)
        {
            PCar = other.GetComponent<PlayerCar>();
            if (PCar)
            {
                PCar.ChangeHealth(-damage);

                // Health has already changed above, so health - damage is checked one hit ahead.
                // For example, health 2 after a hit of 1 gives 1, which still spawns the effect.
                if ((PCar.health - damage > 0) && PCar.hitEffect)
                {
                    Instantiate(PCar.hitEffect, transform.position, transform.rotation);
                }

                if (hitEffect)
                {
                    Instantiate(hitEffect, transform.position, transform.rotation);
                }

                if (removeOnHit)
                {
                    gameObject.SetActive(false);
                }
            }
        }

        public void ResetColor()
        {
            // MRend is never assigned in the shown code, so it must be set before this is called.
            MRend.material.SetColor("_EmissionColor", Color.black);
        }
    }
}
