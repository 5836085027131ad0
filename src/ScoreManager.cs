using UnityEngine;
namespace solneZo
{
    public class ScoreManager : MonoBehaviour
    {
        static ScoreManager _instance = null;

        /// <summary>
        /// This run's score.
        /// </summary>
        public int MyScore;

        public static ScoreManager Instance()
        {
            return _instance;
        }

        /// <summary>
        /// The saved "Best Score", the same key MainCarSelect keeps the coins under.
        /// </summary>
        public int BestScore
        {
            get
            {
                return PlayerPrefs.GetInt("Best Score");
            }
        }

        void Start()
        {
            // As in ResultGameOver, the first copy to start is the instance and later copies
            // destroy their own object.
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
