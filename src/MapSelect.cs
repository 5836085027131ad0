/*
 * Drives the map and difficulty selection screen. Start reads saved progress ("levelpassed",
 * "LEVELUP", "NormalLevel", "HardUp"), disables every map and level button, and re-enables only
 * those the progress allows. Difficulty buttons save "Difficulty", which MainCarSelect.CheckMan
 * reads to count keys. Map buttons save "mapInt", which MapClearControl reads after GoToLoadMap
 * loads the map scene. Three map carousels of three pages each share one page index, while the car
 * carousel keeps its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace solneZo
{
    public class MapSelect : MonoBehaviour
    {
        /// <summary>
        /// Chosen map, 1 to 6, written to "mapInt" by SetInt.
        /// </summary>
        public int currentmap;

        public Image[] m_Image;

        /// <summary>
        /// Pages of the first, second and third map carousels; the paging code wraps at 2, so each
        /// array needs at least three entries.
        /// </summary>
        public GameObject[] AnotherMaps;
        public GameObject[] AnotherMaps2;
        public GameObject[] AnotherMaps3;
        public GameObject[] Car1;

        /// <summary>
        /// Start indexes up to 5 in each of these arrays, so each needs six entries.
        /// </summary>
        public Button[] MapSelectButtons;
        public Button[] MapSelectButtons2;
        public Button[] MapSelectButtons3;

        public static bool IsAllKeyGet = false;

        /// <summary>
        /// Index 0 is always enabled; indices 1 and 2 open according to the LEVELUP value.
        /// </summary>
        public Button[] LevelButtons;

        [Header("LockStateCinfirm")]
        public Sprite[] m_Sprite;

        /// <summary>
        /// Page of the Car1 carousel, kept apart from mapPage.
        /// </summary>
        int carPage;

        int levelpassed;

        internal int Levelup;
        internal int NormalUp;

        /// <summary>
        /// One page index used by all three map carousels.
        /// </summary>
        int mapPage;

        public string[] maps;
        internal int HardUp;

        /// <summary>
        /// Difficulty string passed to LevelSet; Start sets it to null, and it stays null until
        /// Easy, Normal or Hard sets it.
        /// </summary>
        [HideInInspector]
        public string stemp;

        [SerializeField]
        private MapLockClass[] MLock;

        // Use this for initialization
        void Start()
        {
            levelpassed = PlayerPrefs.GetInt("levelpassed");
            Levelup = PlayerPrefs.GetInt("LEVELUP");
            NormalUp = PlayerPrefs.GetInt("NormalLevel");
            HardUp = PlayerPrefs.GetInt("HardUp");

            // Everything starts disabled so that only the cases below decide what is open; index 0
            // of each group is then re-enabled unconditionally.
            for (int i = 0; i < MapSelectButtons.Length; i++)
            {
                MapSelectButtons[i].interactable = false;
            }

            for (int i = 0; i < MapSelectButtons2.Length; i++)
            {
                MapSelectButtons2[i].interactable = false;
            }

            for (int i = 0; i < MapSelectButtons3.Length; i++)
            {
                MapSelectButtons3[i].interactable = false;
            }

            for (int i = 0; i < LevelButtons.Length; i++)
            {
                LevelButtons[i].interactable = false;
            }



            // Start clears only the first carousel; ResetMapPages later clears all three.
            for (int i = 0; i < AnotherMaps.Length; i++)
            {
                AnotherMaps[i].SetActive(false);
            }


            LevelButtons[0].interactable = true;
            MapSelectButtons[0].interactable = true;
            AnotherMaps[0].SetActive(true);
            AnotherMaps2[0].SetActive(true);
            AnotherMaps3[0].SetActive(true);
            MapSelectButtons3[0].interactable = true;
            MapSelectButtons2[0].interactable = true;
            // With LEVELUP 0, levelpassed n opens buttons 1 to n of the first group, capped at 5.
            // For example, levelpassed 3 opens buttons 0 to 3, and any value above 5 or below 0
            // falls to default and opens all six.
            switch (Levelup)
            {
                case 0:
                    switch (levelpassed)
                    {
                        case 0:
                            MapSelectButtons[0].interactable = true;
                            break;
                        case 1:
                            MapSelectButtons[1].interactable = true;
                            break;
                        case 2:
                            MapSelectButtons[1].interactable = true;
                            MapSelectButtons[2].interactable = true;
                            break;
                        case 3:
                            MapSelectButtons[1].interactable = true;
                            MapSelectButtons[2].interactable = true;
                            MapSelectButtons[3].interactable = true;
                            break;
                        case 4:
                            MapSelectButtons[1].interactable = true;
                            MapSelectButtons[2].interactable = true;
                            MapSelectButtons[3].interactable = true;
                            MapSelectButtons[4].interactable = true;
                            break;
                        case 5:
                            MapSelectButtons[1].interactable = true;
                            MapSelectButtons[2].interactable = true;
                            MapSelectButtons[3].interactable = true;
                            MapSelectButtons[4].interactable = true;
                            MapSelectButtons[5].interactable = true;
                            break;
                        default:
                            MapSelectButtons[1].interactable = true;
                            MapSelectButtons[2].interactable = true;
                            MapSelectButtons[3].interactable = true;
                            MapSelectButtons[4].interactable = true;
                            MapSelectButtons[5].interactable = true;
                            break;

                    }
                    break;

                // LEVELUP 1 opens the whole first group and the second level button; NormalLevel
                // then opens the second group the same way levelpassed opens the first.
                case 1:
                    LevelButtons[1].interactable = true;
                    MapSelectButtons[1].interactable = true;
                    MapSelectButtons[2].interactable = true;
                    MapSelectButtons[3].interactable = true;
                    MapSelectButtons[4].interactable = true;
                    MapSelectButtons[5].interactable = true;

                    switch (NormalUp)
                    {
                        case 0:

                            MapSelectButtons2[0].interactable = true;

                            break;
                        case 1:
                            MapSelectButtons2[1].interactable = true;
                            MapSelectButtons2[0].interactable = true;

                            break;
                        case 2:
                            MapSelectButtons2[1].interactable = true;
                            MapSelectButtons2[2].interactable = true;
                            break;
                        case 3:
                            MapSelectButtons2[1].interactable = true;
                            MapSelectButtons2[2].interactable = true;
                            MapSelectButtons2[3].interactable = true;
                            break;
                        case 4:
                            MapSelectButtons2[1].interactable = true;
                            MapSelectButtons2[2].interactable = true;
                            MapSelectButtons2[3].interactable = true;
                            MapSelectButtons2[4].interactable = true;
                            break;
                        case 5:
                            MapSelectButtons2[1].interactable = true;
                            MapSelectButtons2[2].interactable = true;
                            MapSelectButtons2[3].interactable = true;
                            MapSelectButtons2[4].interactable = true;
                            MapSelectButtons2[5].interactable = true;
                            break;
                        default:
                            MapSelectButtons2[1].interactable = true;
                            MapSelectButtons2[2].interactable = true;
                            MapSelectButtons2[3].interactable = true;
                            MapSelectButtons2[4].interactable = true;
                            MapSelectButtons2[5].interactable = true;
                            break;
                    }
                    break;

                // LEVELUP 2 opens both earlier groups in full and the second and third level
                // buttons; HardUp decides how much of the third group opens, in the same pattern.
                case 2:
                    MapSelectButtons[1].interactable = true;
                    MapSelectButtons[2].interactable = true;
                    MapSelectButtons[3].interactable = true;
                    MapSelectButtons[4].interactable = true;
                    MapSelectButtons[5].interactable = true;
                    MapSelectButtons2[1].interactable = true;
                    MapSelectButtons2[2].interactable = true;
                    MapSelectButtons2[3].interactable = true;
                    MapSelectButtons2[4].interactable = true;
                    MapSelectButtons2[5].interactable = true;
                    LevelButtons[1].interactable = true;
                    LevelButtons[2].interactable = true;

                    switch (HardUp)
                    {
                        case 0:

                            MapSelectButtons3[0].interactable = true;

                            break;
                        case 1:
                            MapSelectButtons3[1].interactable = true;

                            break;
                        case 2:
                            MapSelectButtons3[1].interactable = true;
                            MapSelectButtons3[2].interactable = true;
                            break;
                        case 3:
                            MapSelectButtons3[1].interactable = true;
                            MapSelectButtons3[2].interactable = true;
                            MapSelectButtons3[3].interactable = true;
                            break;
                        case 4:
                            MapSelectButtons3[1].interactable = true;
                            MapSelectButtons3[2].interactable = true;
                            MapSelectButtons3[3].interactable = true;
                            MapSelectButtons3[4].interactable = true;
                            break;
                        case 5:
                            MapSelectButtons3[1].interactable = true;
                            MapSelectButtons3[2].interactable = true;
                            MapSelectButtons3[3].interactable = true;
                            MapSelectButtons3[4].interactable = true;
                            MapSelectButtons3[5].interactable = true;
                            break;
                        default:
                            MapSelectButtons3[1].interactable = true;
                            MapSelectButtons3[2].interactable = true;
                            MapSelectButtons3[3].interactable = true;
                            MapSelectButtons3[4].interactable = true;
                            MapSelectButtons3[5].interactable = true;
                            break;
                    }
                    break;
                // Any other LEVELUP, such as 3, opens the first two groups and all three level
                // buttons, but only index 0 of the third group, which was set before the switch.
                default:
                    MapSelectButtons[1].interactable = true;
                    MapSelectButtons[2].interactable = true;
                    MapSelectButtons[3].interactable = true;
                    MapSelectButtons[4].interactable = true;
                    MapSelectButtons[5].interactable = true;
                    MapSelectButtons2[1].interactable = true;
                    MapSelectButtons2[2].interactable = true;
                    MapSelectButtons2[3].interactable = true;
                    MapSelectButtons2[4].interactable = true;
                    MapSelectButtons2[5].interactable = true;
                    LevelButtons[1].interactable = true;
                    LevelButtons[2].interactable = true;
                    break;
            }
            stemp = null;
        }

        /// <summary>
        /// Resets all three carousels to their first page.
        /// </summary>
        private void ResetMapPages()
        {
            mapPage = 0;

            for (int i = 0; i < AnotherMaps.Length; i++)
            {
                AnotherMaps[i].SetActive(false);
            }

            for (int i = 0; i < AnotherMaps2.Length; i++)
            {
                AnotherMaps2[i].SetActive(false);
            }

            for (int i = 0; i < AnotherMaps3.Length; i++)
            {
                AnotherMaps3[i].SetActive(false);
            }

            // Showing page 0 everywhere keeps each carousel in line with mapPage 0; the paging
            // handlers hide the page at mapPage before moving, so they rely on that match.
            AnotherMaps[0].SetActive(true);
            AnotherMaps2[0].SetActive(true);
            AnotherMaps3[0].SetActive(true);
        }

        private void OnEnable()
        {
            // One page index is shared by all three carousels; picking a difficulty resets it too.
            mapPage = 0;
        }

        /// <summary>
        /// Saves the difficulty first, then resets the carousels; the saved string is what
        /// MainCarSelect.CheckMan compares with "easy", "normal" and "hard".
        /// </summary>
        public void Easy()
        {
            stemp = "easy";
            LevelSet();
            ResetMapPages();
        }

        public void Normal()
        {
            stemp = "normal";
            LevelSet();
            ResetMapPages();
        }

        public void Hard()
        {
            stemp = "hard";
            LevelSet();
            ResetMapPages();
        }

        public void LevelSet()
        {
            PlayerPrefs.SetString("Difficulty", stemp);
        }

        /// <summary>
        /// map1 to map6 store 1 to 6 in currentmap and save it at once, so the last map pressed is
        /// the one kept.
        /// </summary>
        public void map1()
        {
            currentmap = 1;
            SetInt();
        }
        public void map2()
        {
            currentmap = 2;
            SetInt();
        }
        public void map3()
        {
            currentmap = 3;
            SetInt();
        }
        public void map4()
        {
            currentmap = 4;
            SetInt();
        }
        public void map5()
        {
            currentmap = 5;
            SetInt();
        }
        public void map6()
        {
            currentmap = 6;
            SetInt();
        }
        public void SetInt()
        {
            PlayerPrefs.SetInt("mapInt", currentmap);
        }

        /// <summary>
        /// Steps back one page with wrap-around, for example 0 to 2, then 1, then 0; the old page
        /// is hidden before the index changes.
        /// </summary>
        public void BeforeButton()
        {
            AnotherMaps[mapPage].SetActive(false);

            mapPage--;
            if (mapPage < 0) mapPage = 2;
            AnotherMaps[mapPage].SetActive(true);



        }

        /// <summary>
        /// Steps forward with wrap-around from 2 back to 0; the wrap is fixed at three pages
        /// whatever the array length.
        /// </summary>
        public void AfterButton()
        {
            AnotherMaps[mapPage].SetActive(false);

            mapPage++;
            if (mapPage > 2) mapPage = 0;
            AnotherMaps[mapPage].SetActive(true);




        }

        /// <summary>
        /// Same paging for the second carousel. Because mapPage is shared, paging here moves the
        /// index the other carousels use too, until ResetMapPages sets it back to 0.
        /// </summary>
        public void BeforeButton2()
        {
            AnotherMaps2[mapPage].SetActive(false);

            mapPage--;
            if (mapPage < 0) mapPage = 2;
            AnotherMaps2[mapPage].SetActive(true);



        }

        public void AfterButton2()
        {
            AnotherMaps2[mapPage].SetActive(false);

            mapPage++;
            if (mapPage > 2) mapPage = 0;
            AnotherMaps2[mapPage].SetActive(true);




        }

        /// <summary>
        /// Same paging for the third carousel.
        /// </summary>
        public void BeforeButton3()
        {
            AnotherMaps3[mapPage].SetActive(false);

            mapPage--;
            if (mapPage < 0) mapPage = 2;
            AnotherMaps3[mapPage].SetActive(true);



        }

        public void AfterButton3()
        {
            AnotherMaps3[mapPage].SetActive(false);

            mapPage++;
            if (mapPage > 2) mapPage = 0;
            AnotherMaps3[mapPage].SetActive(true);




        }

        /// <summary>
        /// Pages the car carousel forward, wrapping from 2 to 0; carPage starts at 0, and nothing
        /// in this class activates Car1[0] at start.
        /// </summary>
        public void CarAfterB()
        {
            Car1[carPage].SetActive(false);

            carPage++;
            if (carPage > 2) carPage = 0;
            Car1[carPage].SetActive(true);
        }

        public void CarBeforeB()
        {
            Car1[carPage].SetActive(false);

            carPage--;
            if (carPage < 0) carPage = 2;
            Car1[carPage].SetActive(true);
        }

        /// <summary>
        /// Always loads the scene named maps[0]; the chosen map reaches that scene only through the
        /// "mapInt" key.
        /// </summary>
        public void GoToLoadMap()
        {
            SceneManager.LoadSceneAsync(maps[0]);
        }
    }
}
