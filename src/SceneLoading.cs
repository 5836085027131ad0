/*
 * Button handlers that start asynchronous loads of scenes named in the Scene array, or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace solneZo

{   
public class SceneLoading : MonoBehaviour
{
    [TooltipAttribute("맵 순서대로 넣으세용")]
    public string[] Scene;


    /// <summary>
    /// Map1 to Map3 read indexes 0, 1 and 2, so Scene needs three entries for Map3 to load.
    /// </summary>
    public void Map1()
    {
        SceneManager.LoadSceneAsync(Scene[0]);
    }


    public void Map2()
    {
        SceneManager.LoadSceneAsync(Scene[1]);
    }

    public void Map3()
    {
        SceneManager.LoadSceneAsync(Scene[2]);
    }

    public void ExitLevel()
    {
        Application.Quit();
    }

    }
}
