/*
 * Keeps one game-over panel reachable through a static accessor. Start hides the panel and
 * registers the first instance, and any later copy destroys its own game object. show then reveals
 * the panel and fills both texts with scores read from ScoreManager.
 */
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
namespace solneZo
{
    
    public class ResultGameOver : MonoBehaviour
    {
        
        static ResultGameOver _instance = null;
        
        bool _return1;
        
        public GameObject ReturnPanel;
        
        public Text myscore;
        
        public Text bestScore;
        
        /// <summary>
        /// Returns null until some instance's Start has run.
        /// </summary>
        public static ResultGameOver Instance()
        {
            return _instance;
        }
        
        public bool return1
        {
            get
            {
                return _return1;
            }
        }
        
        public void show()
        {
            this.ReturnPanel.SetActive(true);
            this.myscore.text = String.Format("My Score : {0}", ScoreManager.Instance().MyScore);
            this.bestScore.text = String.Format("Best Score : {0}", ScoreManager.Instance().BestScore);
        }
        
        void Start()
        {
            this.ReturnPanel.SetActive(false);
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                // The whole game object of the duplicate is removed, not just this component, so
                // Instance keeps returning the first registered panel.
                Destroy(gameObject);
            }
        }
    }
}
