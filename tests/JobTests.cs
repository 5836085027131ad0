using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using solneZo;
using Xunit;
using static Scenes;

// The engine stand-in keeps one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of ../shared/JOBS.md through the scripts as the example host's scenes join them, then
/// the rules those jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Loading a scene destroys every object left by the previous test, and DeleteAll clears its
    /// saved values; the clock and any pending timed calls carry over, but Invoke skips behaviours
    /// that were destroyed.
    /// </summary>
    public JobTests()
    {
        SceneManager.LoadSceneAsync("Test");
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// One 0.1 s frame runs every pending Start, so a script can be built, started and used in a
    /// single expression.
    /// </summary>
    static T Started<T>(T script)
    {
        Time.Advance(0.1f);
        return script;
    }

    /// <summary>
    /// Index i presses the button of car i + 1, which matches items[i].
    /// </summary>
    static Action[] Buttons(MainCarSelect g) =>
        new Action[] { g.button1, g.button2, g.button3, g.button4, g.button5, g.button6, g.button7, g.button8, g.button9 };

    [Fact]
    public void MenuLoadsItsScenesAndQuits()
    {
        var menu = Menu();
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;

        // Map1 to Map3 load MapSelect, Garage and Stage, the order in which Scenes.Menu fills the
        // Scene array.
        menu.Map2();
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        menu.Map3();
        Assert.Equal("Stage", SceneManager.GetActiveScene().name);
        menu.Map1();
        Assert.Equal("MapSelect", SceneManager.GetActiveScene().name);
        menu.ExitLevel();
        // Unsubscribed before the assertion, so a failing assertion cannot leave this handler on
        // the static event for later tests.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    /// <summary>
    /// Each row expects one character per button, 1 for interactable; with LEVELUP 0, levelpassed 2
    /// expects the first three easy stages and 9 expects all six.
    /// </summary>
    [Theory]
    // LEVELUP, levelpassed, NormalLevel, HardUp: enabled easy, normal and hard stages, difficulties
    [InlineData(0, 2, 5, 5, "111000", "100000", "100000", "100")]
    [InlineData(0, 9, 0, 0, "111111", "100000", "100000", "100")]
    [InlineData(1, 0, 1, 5, "111111", "110000", "100000", "110")]
    [InlineData(2, 0, 0, 4, "111111", "111111", "111110", "111")]
    [InlineData(3, 0, 0, 5, "111111", "111111", "100000", "111")]
    public void StagePickerOpensWhatProgressAllows(int levelUp, int levelPassed, int normalLevel, int hardUp,
        string easy, string normal, string hard, string difficulties)
    {
        PlayerPrefs.SetInt("LEVELUP", levelUp);
        PlayerPrefs.SetInt("levelpassed", levelPassed);
        PlayerPrefs.SetInt("NormalLevel", normalLevel);
        PlayerPrefs.SetInt("HardUp", hardUp);
        var picker = Started(Picker());

        Assert.Equal(easy, On(picker.MapSelectButtons));
        Assert.Equal(normal, On(picker.MapSelectButtons2));
        Assert.Equal(hard, On(picker.MapSelectButtons3));
        Assert.Equal(difficulties, On(picker.LevelButtons));
        // Whatever the progress, Start leaves every carousel on its first page.
        Assert.Equal("100 100 100", $"{Shown(picker.AnotherMaps)} {Shown(picker.AnotherMaps2)} {Shown(picker.AnotherMaps3)}");
    }

    [Fact]
    public void DifficultyIsSavedAndTheCarouselsStartOver()
    {
        var picker = Started(Picker());
        // Moving the easy and normal carousels forward first shows that choosing a difficulty puts
        // them back on page one.
        picker.AfterButton();
        picker.AfterButton2();

        picker.Hard();
        Assert.Equal("hard", PlayerPrefs.GetString("Difficulty"));
        Assert.Equal("100 100 100", $"{Shown(picker.AnotherMaps)} {Shown(picker.AnotherMaps2)} {Shown(picker.AnotherMaps3)}");
        picker.AfterButton3();
        Assert.Equal("010", Shown(picker.AnotherMaps3));
        picker.Easy();
        Assert.Equal("easy", PlayerPrefs.GetString("Difficulty"));
        picker.Normal();
        Assert.Equal("normal", PlayerPrefs.GetString("Difficulty"));
    }

    [Fact]
    public void CarouselsWrapOverThreePages()
    {
        var picker = Started(Picker());
        var carousels = new (Action before, Action after, GameObject[] pages)[]
        {
            (picker.BeforeButton, picker.AfterButton, picker.AnotherMaps),
            (picker.BeforeButton2, picker.AfterButton2, picker.AnotherMaps2),
            (picker.BeforeButton3, picker.AfterButton3, picker.AnotherMaps3),
            (picker.CarBeforeB, picker.CarAfterB, picker.Car1),
        };
        foreach (var (before, after, pages) in carousels)
        {
            // Going back from page one wraps to the third page, and going forward from the third
            // wraps to the first.
            before();
            Assert.Equal("001", Shown(pages));
            after();
            Assert.Equal("100", Shown(pages));
        }
    }

    [Fact]
    public void PickedStageIsSavedAndGoLoadsTheStageScene()
    {
        var picker = Started(Picker());
        var stages = new Action[] { picker.map1, picker.map2, picker.map3, picker.map4, picker.map5, picker.map6 };
        for (int i = 0; i < stages.Length; i++)
        {
            stages[i]();
            Assert.Equal(i + 1, PlayerPrefs.GetInt("mapInt"));
        }

        picker.GoToLoadMap();
        Assert.Equal("Stage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StageSceneSpawnsTheChosenStageOnly()
    {
        // mapInt 4 picks Stage4; the clone takes the spawner's position, z 50, and its 90 degree
        // turn.
        PlayerPrefs.SetInt("mapInt", 4);
        Spawner();
        var stage = GameObject.Find("Stage4(Clone)");
        Assert.True(stage);
        Assert.Equal(50, stage.transform.position.z);
        Assert.Equal(90, stage.transform.eulerAngles.y);

        // The new scene destroys the spawner and the clone; with the saved values cleared, mapInt
        // reads 0, and no stage is spawned for 0.
        SceneManager.LoadSceneAsync("Stage");
        PlayerPrefs.DeleteAll();
        Spawner();
        Assert.All(Enumerable.Range(1, 6), i => Assert.Null(GameObject.Find($"Stage{i}(Clone)")));
    }

    [Fact]
    public void GarageOpensFromSavedCoinsAndCars()
    {
        // 700 coins and a saved Car4 mean that cars 1 and 4 are owned: their price texts are
        // empty, car 4's image gets the Select sprite, and the other cars show their price with a
        // dollar sign.
        PlayerPrefs.SetInt("Best Score", 700);
        PlayerPrefs.SetInt("Car4", 1);
        var garage = Started(Garage());
        garage.lockCheck();

        Assert.Equal("700", garage.CurrentGold.text);
        Assert.Equal(new[] { "", "300$", "500$", "", "1200$", "2000$", "0$", "0$", "0$" }, garage.CARSPRICE.Select(t => t.text));
        Assert.Same(garage.Select, garage.SelectImages[3].sprite);
        Assert.Null(garage.SelectImages[1].sprite);
        // Scenes.Garage creates Notice and Intro active, so these assertions check that opening
        // the garage hides them.
        Assert.False(garage.Notice.activeSelf);
        Assert.False(garage.IntroObject.activeSelf);
        Assert.Equal("100100000", Shown(garage.UnlockImage));
        Assert.Equal("011011111", Shown(garage.LockImage));
    }

    [Fact]
    public void BuyingACarSpendsItsPriceAndSavesIt()
    {
        PlayerPrefs.SetInt("Best Score", 5000);
        var garage = Started(Garage());
        // Car 1 is made unowned and priced 100 so it is bought too; the six purchases take 100 +
        // 300 + 500 + 800 + 1200 + 2000 = 4900, which leaves 100 of the 5000.
        garage.items[0].lockState = 0;
        garage.items[0].price = 100;
        int coins = 5000;
        for (int i = 0; i < 6; i++)
        {
            Buttons(garage)[i]();
            coins -= garage.items[i].price;
            Assert.Equal(1, garage.items[i].lockState);
            Assert.Equal(1, PlayerPrefs.GetInt("Car" + (i + 1)));
            Assert.Equal(coins, PlayerPrefs.GetInt("Best Score"));
            Assert.Equal(coins.ToString(), garage.CurrentGold.text);
            Assert.True(garage.UnlockImage[i].activeSelf);
            Assert.False(garage.LockImage[i].activeSelf);
        }
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        // 299 is one coin short of car 2's price of 300.
        PlayerPrefs.SetInt("Best Score", 299);
        var garage = Started(Garage());
        garage.lockCheck();

        garage.button2();
        Assert.Equal(0, garage.items[1].lockState);
        Assert.Equal(0, PlayerPrefs.GetInt("Car2"));
        Assert.Equal(299, PlayerPrefs.GetInt("Best Score"));
        Assert.Equal("299", garage.CurrentGold.text);
        Assert.True(garage.LockImage[1].activeSelf);
        Assert.False(garage.IntroObject.activeSelf);
    }

    [Fact]
    public void ChoosingAnOwnedCarSavesItAndOpensTheIntro()
    {
        for (int i = 1; i <= 9; i++) PlayerPrefs.SetInt("Car" + i, 1);
        var garage = Started(Garage());
        for (int i = 0; i < 9; i++)
        {
            // The intro is hidden before each press, so every press has to show it again.
            garage.IntroObject.SetActive(false);
            Buttons(garage)[i]();
            Assert.Equal(i, PlayerPrefs.GetInt("Whatcar"));
            Assert.True(garage.IntroObject.activeSelf);
        }
        Assert.False(garage.Notice.activeSelf);
    }

    [Fact]
    public void LockedSpecialCarsShowTheNotice()
    {
        var garage = Started(Garage());
        for (int i = 6; i < 9; i++)
        {
            garage.Notice.SetActive(false);
            Buttons(garage)[i]();
            Assert.True(garage.Notice.activeSelf);
        }
        Assert.False(garage.IntroObject.activeSelf);
        // Read with -1 as the default so that an unsaved value can be told apart from car 0.
        Assert.Equal(-1, PlayerPrefs.GetInt("Whatcar", -1));
    }

    [Theory]
    // With every stage key at 3: LEVELUP and the difficulty open cars 7, 8 and 9 at Start.
    [InlineData(0, "normal", "010")]
    [InlineData(1, "hard", "101")]
    [InlineData(2, "easy", "100")]
    public void SpecialCarsOpenFromProgressAtStart(int levelUp, string difficulty, string owned)
    {
        PlayerPrefs.SetInt("LEVELUP", levelUp);
        PlayerPrefs.SetString("Difficulty", difficulty);
        for (int i = 1; i <= 12; i++) PlayerPrefs.SetInt("CurrentKey" + i, 3);
        var garage = Started(Garage());

        Assert.Equal(owned, string.Concat(garage.items.Skip(6).Select(c => c.lockState)));
    }

    [Fact]
    public void ReCheckManSavesTheSpecialCars()
    {
        for (int i = 1; i <= 12; i++) PlayerPrefs.SetInt("CurrentKey" + i, 3);
        // Key 12 at 2 is enough for Car8 but not for Car9; raising it to 3 saves Car9 on the next
        // ReCheckMan.
        PlayerPrefs.SetInt("CurrentKey12", 2);
        var garage = Started(Garage());
        garage.ReCheckMan();
        Assert.Equal(1, PlayerPrefs.GetInt("Car8"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car9"));

        PlayerPrefs.SetInt("CurrentKey12", 3);
        garage.ReCheckMan();
        Assert.Equal(1, garage.items[8].lockState);
        Assert.Equal(1, PlayerPrefs.GetInt("Car9"));
    }

    [Fact]
    public void ResetsDeletesEverySavedValue()
    {
        PlayerPrefs.SetInt("Best Score", 900);
        PlayerPrefs.SetString("Difficulty", "hard");
        // Saved ints and strings are both removed; missing keys read as 0 and the empty string.
        Started(Garage()).Resets();
        Assert.Equal(0, PlayerPrefs.GetInt("Best Score"));
        Assert.Equal("", PlayerPrefs.GetString("Difficulty"));
    }

    [Fact]
    public void ObstacleTurnsAtStartAndResetColorBlacksItsEmission()
    {
        // Scenes.Obstacle sets randomRotation to 30, so the yaw that Start gives must lie within
        // 30 degrees either way; a yaw of exactly 0 would mean no turn was applied.
        var rock = Started(Obstacle("Rock", null));
        float yaw = rock.transform.eulerAngles.y;
        Assert.InRange(yaw, -30, 30);
        Assert.NotEqual(0, yaw);

        var material = rock.GetComponent<MeshRenderer>().material;
        // The emission is set to red first, so reading black afterwards shows that ResetColor
        // wrote it.
        material.SetColor("_EmissionColor", new Color { r = 1, a = 1 });
        rock.ResetColor();
        Assert.Equal(Color.black, material.GetColor("_EmissionColor"));
    }

    [Fact]
    public void CarThatSurvivesAHitGetsItsHitEffect()
    {
        // The car is not passed to Started, but the rock's frame runs the car's pending Start as
        // well.
        var car = Car(2, Effect("Sparks").transform);
        var rock = Started(Obstacle("Rock", Effect("Dust").transform));

        // Health 2 drops to 1; both the car's Sparks and the rock's Dust are copied, and
        // removeOnHit, set by Scenes.Obstacle, hides the rock.
        Collide(rock, car);
        Assert.Equal(1, car.health);
        Assert.True(GameObject.Find("Sparks(Clone)"));
        Assert.True(GameObject.Find("Dust(Clone)"));
        Assert.False(rock.gameObject.activeSelf);
    }

    [Fact]
    public void WhatIsNotACarIsIgnored()
    {
        var rock = Started(Obstacle("Rock", Effect("Dust").transform));
        // The wall has a collider but no PlayerCar, so the rock stays and no effect is copied.
        Collide(rock, new GameObject("Wall").AddComponent<Collider>());
        Assert.True(rock.gameObject.activeSelf);
        Assert.Null(GameObject.Find("Dust(Clone)"));
    }

    [Fact]
    public void CarWhoseHealthRunsOutShowsTheGameOverScores()
    {
        PlayerPrefs.SetInt("Best Score", 1000);
        var score = Score();
        var result = GameOver();
        var car = Car(1, Effect("Sparks").transform);
        var rock = Started(Obstacle("Rock", null));
        Assert.False(result.ReturnPanel.activeSelf);
        score.MyScore = 42;

        // Health 1 drops to 0: no Sparks copy is made, and the panel shows MyScore 42 and the
        // saved best score of 1000.
        Collide(rock, car);
        Assert.Equal(0, car.health);
        Assert.Null(GameObject.Find("Sparks(Clone)"));
        Assert.True(result.ReturnPanel.activeSelf);
        Assert.Equal("My Score : 42", result.myscore.text);
        Assert.Equal("Best Score : 1000", result.bestScore.text);
    }

    [Fact]
    public void LaterGameOverCopiesDestroyTheirObject()
    {
        var first = Started(GameOver());
        var second = Started(GameOver());
        // The constructor's scene load destroyed any earlier instance, and a destroyed object
        // compares equal to null, so the first copy made here can become the instance.
        Assert.Same(first, ResultGameOver.Instance());
        Assert.False(second.gameObject);
        Assert.True(first.gameObject);
    }

    [Fact]
    public void RemoveReadyDestroysItsObjectAfterRemoveTime()
    {
        var effect = new GameObject("Effect").AddComponent<RemoveReady>();
        Time.Advance(0.5f);
        Assert.True(effect.gameObject);
        // The object is still there at 0.5 s and gone by 1.1 s in total, so the removal falls
        // between those two times.
        Time.Advance(0.6f);
        Assert.False(effect.gameObject);
    }
}
