/*
 * Damages a player car on trigger contact and can remove itself afterwards. On a hit it lowers the
 * car's health through ChangeHealth and spawns impact effects; on start it turns the obstacle to a
 * random heading.
 */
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
            PCar = GetComponent<PlayerCar>();
            MRend = GetComponent<MeshRenderer>();

            // Adds a random yaw; with the default 360 the turn falls anywhere from -360 to 360
            // degrees.
            transform.eulerAngles += Vector3.up * Random.Range(-randomRotation, randomRotation);
        }

        void OnTriggerEnter(Collider other)
        {
            // Only colliders whose object carries a PlayerCar are affected; any other collider
            // passes with no effect.
            PCar = other.GetComponent<PlayerCar>();
            if (PCar)
            {
                PCar.ChangeHealth(-damage);

                // Health has already changed above, so this checks that the car survived the hit.
                if ((PCar.health > 0) && PCar.hitEffect)
                {
                    Instantiate(PCar.hitEffect, transform.position, transform.rotation);
                }

                // The obstacle's own effect plays whether or not the car survived.
                if (hitEffect)
                {
                    Instantiate(hitEffect, transform.position, transform.rotation);
                }

                // A deactivated obstacle gets no further trigger calls, so it causes no more hits
                // until it is active again.
                if (removeOnHit)
                {
                    gameObject.SetActive(false);
                }
            }
        }

        public void ResetColor()
        {
            // Renderer.material gives this renderer its own material instance, so only this
            // obstacle's emission turns black.
            MRend.material.SetColor("_EmissionColor", Color.black);
        }
    }
}
