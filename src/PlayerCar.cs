using UnityEngine;
namespace solneZo
{
    public class PlayerCar : MonoBehaviour
    {
        public int health;
        public Transform hitEffect;

        public void ChangeHealth(int change)
        {
            health += change;
            // When health runs out, the game-over panel shows this run's scores.
            if (health <= 0)
            {
                ResultGameOver.Instance().show();
            }
        }
    }
}
