/*
 * Runs a car shop and selection screen where money and each car's lock flag live in PlayerPrefs
 * and the items array mirrors them in memory. Awake reads progress keys. OnEnable, and a delayed
 * repeat from Start, call CheckMan to reload money and lock flags and to count collected keys.
 * Start then unlocks items 6, 7 and 8 from the level-up value and those counts. Buttons one to six
 * either select an owned car by writing its index to "Whatcar" or buy it, while seven to nine only
 * select and otherwise show the notice. A purchase saves both the car flag and the remaining
 * money, then refreshes the labels through PriceReset.
 */
using UnityEngine;
using UnityEngine.UI;
using solneZo.Type;

namespace solneZo
{
    public class MainCarSelect : MonoBehaviour
    {
        public string moneySign = "Won";
        /// <summary>
        /// Hidden in Awake and shown by buttons seven to nine when their car is still locked.
        /// </summary>
        public GameObject Notice;
        AdMobManager ADManager;

        /// <summary>
        /// Wraps moneyLeft with no checks, so writing through it and writing moneyLeft directly
        /// have the same effect; the purchase buttons use both forms.
        /// </summary>
        public int _currentgold
        {
            get { return moneyLeft; }
            set
            {
                moneyLeft = value;
            }
        }

        /// <summary>
        /// Money on hand, loaded from the moneyPlayerPrefs key in CheckMan and saved back after
        /// each purchase.
        /// </summary>
        internal int moneyLeft;
        /// <summary>
        /// PriceReset walks this array and indexes items and SelectImages with the same index, so
        /// both must be at least as long.
        /// </summary>
        public Text[] CARSPRICE;
        public Image[] SelectImages;
        public Sprite Select;
        [Header("Select after panel open")]
        public GameObject IntroObject;
        [Header("Lock&UnlockImage")]
        public GameObject[] UnlockImage;
        public GameObject[] LockImage;
        [Header("LockImageEnd")]
        int levelup;
        public Text CurrentGold;
        int currentcar;
        internal int currentItem;
        /// <summary>
        /// Key under which the money is read and saved, whatever its name says.
        /// </summary>
        public string moneyPlayerPrefs = "Best Score";
        public string currentPlayerprefs = "Currentcar";

        int lockstate;

        /// <summary>
        /// Shared by CheckMan and ReCheckMan and never reset, so once a hard CheckMan raises it,
        /// later loops in both methods use the raised bound.
        /// </summary>
        private int keyLimit = 7;

        string difficulty;

        /// <summary>
        /// Number of keys whose stored value is 3; exactly six unlocks items[7] for countN or
        /// items[8] for countH.
        /// </summary>
        int countN;
        int countH;

        /// <summary>
        /// Runs before OnEnable and Start, so levelup is ready when Start reads it, and the notice
        /// and intro panel start hidden.
        /// </summary>
        private void Awake()
        {
            levelup = PlayerPrefs.GetInt("LEVELUP");
            Notice.SetActive(false);
            IntroObject.SetActive(false);
            currentcar = PlayerPrefs.GetInt("Whatcar");

        }
        /// <summary>
        /// On first activation OnEnable runs before Start, so money, lock flags and key counts are
        /// already loaded when Start uses them.
        /// </summary>
        public void OnEnable()
        {
            CheckMan();
        }
        /// <summary>
        /// Indices 0 to 5 are bought with money and 6 to 8 are unlocked only by progress; CheckMan
        /// reads all nine, so the array needs at least nine entries.
        /// </summary>
        [Tooltip("이거하고 Car Select패널에 붙어있는 가격하고 같이 바꿔줘야합니다~")]
        public CarItem[] items;

        // Use this for initialization
        void Start()
        {
            // Reloads saved state one second later. CheckMan uses the in-memory value as the
            // default, so an unlock set below survives the reload when no flag is saved for that
            // car, while a saved flag overrides it.
            Invoke("CheckMan", 1.0f);

            // moneyLeft was already loaded by CheckMan in OnEnable.
            CurrentGold.text = this._currentgold.ToString();

            // These unlocks change only the in-memory items; nothing here is written to
            // PlayerPrefs.
            switch (levelup)
            {
                case 1:
                case 2:
                    items[6].lockState = 1;
                    break;
            }

            // The counts come from CheckMan; on easy it returns before counting, so both stay 0
            // and neither special car unlocks here.
            if (countN == 6)
            {
                items[7].lockState = 1;
            }

            if (countH == 6)
            {
                items[8].lockState = 1;
            }
        }

        internal Transform currentIcon;

        /// <summary>
        /// An owned car stores index 0 as the choice and opens the intro panel. Otherwise the car
        /// is bought when money covers the price: for example 500 on hand and a price of 300 leaves
        /// 200, saved at once. With too little money nothing happens.
        /// </summary>
        public void button1()
        {
            if (items[0].lockState == 1)
            {
                PlayerPrefs.SetInt("Whatcar", 0);

                IntroObject.SetActive(true);
            }
            else
            {
                // The >= test lets a price equal to the whole balance go through, leaving 0.
                if (moneyLeft >= items[0].price)
                {
                    // 구입 성공			
                    // 업그레이드 상태를 1 즉 유료상태로 의미
                    items[0].lockState = 1;
                    // 카 키를 얻어온다
                    PlayerPrefs.SetInt(items[0].itemIcon.name, items[0].lockState);
                    // 돈은 제거				
                    moneyLeft -= items[0].price;
                    // Saving the balance right after the deduction keeps the stored money in step
                    // with the stored unlock flag.
                    PlayerPrefs.SetInt(moneyPlayerPrefs, _currentgold);
                    CurrentGold.text = this._currentgold.ToString();
                    UnlockImage[0].SetActive(true);
                    LockImage[0].SetActive(false);
                    // Clears the bought car's price label and gives it the Select sprite.
                    PriceReset();
                }
            }
        }

        public Transform unlockEffect;

        /// <summary>
        /// Same flow as button1 for items[1]; the deduction goes through _currentgold, which writes
        /// moneyLeft.
        /// </summary>
        public void button2()
        {
            if (items[1].lockState == 1)
            {
                PlayerPrefs.SetInt("Whatcar", 1);
                IntroObject.SetActive(true);
            }
            else
            {
                if (moneyLeft >= items[1].price)
                {
                    items[1].lockState = 1;
                    PlayerPrefs.SetInt(items[1].itemIcon.name, items[1].lockState);
                    _currentgold -= items[1].price;
                    PlayerPrefs.SetInt(moneyPlayerPrefs, _currentgold);
                    CurrentGold.text = this._currentgold.ToString();
                    UnlockImage[1].SetActive(true);
                    LockImage[1].SetActive(false);
                    PriceReset();
                }
            }


        }

        /// <summary>
        /// button3 to button6 repeat button1 for items[2] to items[5], writing the matching index 2
        /// to 5 to "Whatcar".
        /// </summary>
        public void button3()
        {
            if (items[2].lockState == 1)
            {
                PlayerPrefs.SetInt("Whatcar", 2);
                IntroObject.SetActive(true);
            }
            else
            {
                if (moneyLeft >= items[2].price)
                {
                    // 업그레이드 상태를 1 즉 유료상태로 의미
                    items[2].lockState = 1;
                    // 카 키를 얻어온다
                    PlayerPrefs.SetInt(items[2].itemIcon.name, items[2].lockState);

                    // 돈은 제거				
                    moneyLeft -= items[2].price;
                    PlayerPrefs.SetInt(moneyPlayerPrefs, _currentgold);
                    CurrentGold.text = this._currentgold.ToString();
                    UnlockImage[2].SetActive(true);
                    LockImage[2].SetActive(false);
                    PriceReset();
                }
            }
        }

        public void button4()
        {
            if (items[3].lockState == 1)
            {
                PlayerPrefs.SetInt("Whatcar", 3);
                IntroObject.SetActive(true);
            }
            else
            {
                if (moneyLeft >= items[3].price)
                {
                    // 업그레이드 상태를 1 즉 유료상태로 의미
                    items[3].lockState = 1;
                    // 카 키를 얻어온다
                    PlayerPrefs.SetInt(items[3].itemIcon.name, items[3].lockState);

                    // 돈은 제거				
                    moneyLeft -= items[3].price;
                    PlayerPrefs.SetInt(moneyPlayerPrefs, _currentgold);
                    CurrentGold.text = this._currentgold.ToString();
                    UnlockImage[3].SetActive(true);
                    LockImage[3].SetActive(false);
                    PriceReset();
                }
            }
        }

        public void button5()
        {
            if (items[4].lockState == 1)
            {
                PlayerPrefs.SetInt("Whatcar", 4);
                IntroObject.SetActive(true);
            }
            else
            {
                if (moneyLeft >= items[4].price)
                {
                    // 업그레이드 상태를 1 즉 유료상태로 의미
                    items[4].lockState = 1;
                    // 카 키를 얻어온다
                    PlayerPrefs.SetInt(items[4].itemIcon.name, items[4].lockState);

                    // 돈은 제거				
                    moneyLeft -= items[4].price;
                    PlayerPrefs.SetInt(moneyPlayerPrefs, _currentgold);
                    CurrentGold.text = this._currentgold.ToString();
                    UnlockImage[4].SetActive(true);
                    LockImage[4].SetActive(false);
                    PriceReset();
                }
            }
        }

        public void button6()
        {
            if (items[5].lockState == 1)
            {
                PlayerPrefs.SetInt("Whatcar", 5);
                IntroObject.SetActive(true);
            }

            else
            {
                if (moneyLeft >= items[5].price)
                {
                    // 업그레이드 상태를 1 즉 유료상태로 의미
                    items[5].lockState = 1;
                    // 카 키를 얻어온다
                    PlayerPrefs.SetInt(items[5].itemIcon.name, items[5].lockState);

                    // 돈은 제거				
                    moneyLeft -= items[5].price;
                    PlayerPrefs.SetInt(moneyPlayerPrefs, _currentgold);
                    CurrentGold.text = this._currentgold.ToString();
                    UnlockImage[5].SetActive(true);
                    LockImage[5].SetActive(false);
                    PriceReset();
                }
            }
        }

        /// <summary>
        /// Cars seven to nine cannot be bought. When locked, the button only shows Notice; the
        /// unlock comes from Start, ReCheckMan or a saved flag loaded by CheckMan.
        /// </summary>
        public void button7()
        {
            if (items[6].lockState == 1)
            {
                PlayerPrefs.SetInt("Whatcar", 6);
                IntroObject.SetActive(true);
            }
            else
            {
                Notice.SetActive(true);
            }
        }
        public void button8()
        {
            if (items[7].lockState == 1)
            {
                PlayerPrefs.SetInt("Whatcar", 7);
                IntroObject.SetActive(true);
            }
            else
            {
                Notice.SetActive(true);
            }
        }
        public void button9()
        {
            if (items[8].lockState == 1)
            {
                PlayerPrefs.SetInt("Whatcar", 8);
                IntroObject.SetActive(true);
            }
            else
            {
                Notice.SetActive(true);
            }
        }

        /// <summary>
        /// The loop runs over UnlockImage's length, so LockImage and items must be at least that
        /// long.
        /// </summary>
        public void lockCheck()
        {

            for (int i = 0; i < this.UnlockImage.Length; i++)
            {
                if (items[i].lockState == 1)
                {
                    UnlockImage[i].SetActive(true);
                    LockImage[i].SetActive(false);
                }
                else
                {
                    UnlockImage[i].SetActive(false);
                    LockImage[i].SetActive(true);
                }
            }


        }

        /// <summary>
        /// Owned cars show no price and the Select sprite, while locked ones show the price
        /// followed by "$"; for example a price of 300 shows "300$".
        /// </summary>
        public void PriceReset()
        {
            for (int i = 0; i < this.CARSPRICE.Length; i++)
            {
                if (items[i].lockState == 1)
                {
                    CARSPRICE[i].text = string.Empty;
                    SelectImages[i].sprite = Select;
                }

                else
                {
                    CARSPRICE[i].text = items[i].price + "$";
                }
            }
        }

        public void Resets()
        {
            // Deletes every PlayerPrefs key, not only this screen's. CheckMan's defaults are the
            // in-memory lock flags, so cars already unlocked in memory stay unlocked until the
            // items themselves change.
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// Reloads in a fixed order: money, each car flag keyed by its icon's name with the current
        /// value as default, the chosen item, then the labels via PriceReset. The key counts come
        /// last and are zeroed first, so repeated calls do not add up.
        /// </summary>
        public void CheckMan()
        {
            moneyLeft = PlayerPrefs.GetInt(moneyPlayerPrefs);
            items[0].lockState = PlayerPrefs.GetInt(items[0].itemIcon.name, items[0].lockState);
            items[1].lockState = PlayerPrefs.GetInt(items[1].itemIcon.name, items[1].lockState);
            items[2].lockState = PlayerPrefs.GetInt(items[2].itemIcon.name, items[2].lockState);
            items[3].lockState = PlayerPrefs.GetInt(items[3].itemIcon.name, items[3].lockState);
            items[4].lockState = PlayerPrefs.GetInt(items[4].itemIcon.name, items[4].lockState);
            items[5].lockState = PlayerPrefs.GetInt(items[5].itemIcon.name, items[5].lockState);
            items[6].lockState = PlayerPrefs.GetInt(items[6].itemIcon.name, items[6].lockState);
            items[7].lockState = PlayerPrefs.GetInt(items[7].itemIcon.name, items[7].lockState);
            items[8].lockState = PlayerPrefs.GetInt(items[8].itemIcon.name, items[8].lockState);
            currentItem = PlayerPrefs.GetInt(currentPlayerprefs, currentItem);
            PriceReset();
            countN = 0;
            countH = 0;

            // Stored by MapSelect.LevelSet; any value other than the three below leaves both
            // counts at 0.
            difficulty = PlayerPrefs.GetString("Difficulty");

            if (difficulty == "easy")
            {
                return;
            }
            else if (difficulty == "normal")
            {
                // Normal counts keys CurrentKey1 to CurrentKey6 (keyLimit is 7).
                for (int i = 1; i < keyLimit; i++)
                {
                    // A key counts only when its stored value is exactly 3, so countN reaches 6
                    // only when CurrentKey1 to CurrentKey6 all hold 3.
                    if (PlayerPrefs.GetInt("CurrentKey" + i.ToString()) == 3)
                    {
                        countN++;
                    }

                }
            }
            else if (difficulty == "hard")
            {
                // keyLimit grows to 13 only once, so hard counts CurrentKey7 to CurrentKey12 on every
                // call.
                if (keyLimit <= 7)
                {
                    keyLimit += 6;
                }

                for (int i = 7; i < keyLimit; i++)
                {
                    if (PlayerPrefs.GetInt("CurrentKey" + i.ToString()) == 3)
                    {
                        countH++;
                    }
                }
            }

        }
        /// <summary>
        /// Recounts both difficulties at once and saves the special car unlocks. With keyLimit 7 it
        /// checks keys 1 to 12, but after a hard CheckMan keyLimit is 13 and the loop reaches key 18,
        /// so keys 13 to 18 also add to countH.
        /// </summary>
        public void ReCheckMan()
        {
            countN = 0;
            countH = 0;
            // Indices 1 to 6 go to countN and every higher index to countH, the same split
            // CheckMan uses.
            for (int i = 1; i < keyLimit + 6; i++)
            {
                if (i <= 6)
                {
                    if (PlayerPrefs.GetInt("CurrentKey" + i.ToString()) == 3)
                    {

                        countN++;


                    }
                }
                else
                {
                    if (PlayerPrefs.GetInt("CurrentKey" + i.ToString()) == 3)
                    {

                        countH++;


                    }
                }
            }

            // Unlike Start, this path saves the unlocks of items[7] and items[8], but items[6] is
            // again set only in memory.
            switch (levelup)
            {
                case 1:
                case 2:
                    items[6].lockState = 1;
                    break;
            }

            if (countN == 6)
            {
                items[7].lockState = 1;
                PlayerPrefs.SetInt(items[7].itemIcon.name, 1);
            }

            if (countH == 6)
            {
                items[8].lockState = 1;
                PlayerPrefs.SetInt(items[8].itemIcon.name, 1);
            }
        }
    }
}
