using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using solneZo;
using solneZo.Type;

/// <summary>
/// The example host's part of Unity: builds each scene's objects, fills their fields as the
/// inspector would, then activates them, as a scene load does.
/// </summary>
public static class Scenes
{
    /// <summary>A script on a new object that stays inactive until its fields are filled.</summary>
    static T Script<T>(string name) where T : Component, new()
    {
        return Prefab(name).AddComponent<T>();
    }

    static T Open<T>(T script) where T : Component
    {
        script.gameObject.SetActive(true);
        return script;
    }

    static T[] Many<T>(string name, int count) where T : Component, new() =>
        Enumerable.Range(1, count).Select(i => new GameObject(name + i).AddComponent<T>()).ToArray();

    /// <summary>Carousel pages or previews: only the first is shown, as the scene is authored.</summary>
    static GameObject[] Pages(string name, int count) =>
        Enumerable.Range(1, count).Select(i => { var page = new GameObject(name + i); page.SetActive(i == 1); return page; }).ToArray();

    /// <summary>A prefab: an inactive object that only its copies bring to life.</summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    public static string On(Button[] buttons) => string.Concat(buttons.Select(b => b.interactable ? "1" : "0"));

    public static string Shown(GameObject[] objects) => string.Concat(objects.Select(o => o.activeSelf ? "1" : "0"));

    public static SceneLoading Menu()
    {
        var menu = Script<SceneLoading>("Menu");
        menu.Scene = new[] { "MapSelect", "Garage", "Stage" };
        return Open(menu);
    }

    public static MapSelect Picker()
    {
        var picker = Script<MapSelect>("MapSelect");
        picker.MapSelectButtons = Many<Button>("EasyStage", 6);
        picker.MapSelectButtons2 = Many<Button>("NormalStage", 6);
        picker.MapSelectButtons3 = Many<Button>("HardStage", 6);
        picker.LevelButtons = Many<Button>("Difficulty", 3);
        picker.AnotherMaps = Pages("EasyPage", 3);
        picker.AnotherMaps2 = Pages("NormalPage", 3);
        picker.AnotherMaps3 = Pages("HardPage", 3);
        picker.Car1 = Pages("CarPreview", 3);
        picker.maps = new[] { "Stage" };
        return Open(picker);
    }

    /// <summary>Nine cars named Car1 to Car9; the first is owned from the start.</summary>
    public static MainCarSelect Garage()
    {
        var garage = Script<MainCarSelect>("Garage");
        int[] prices = { 0, 300, 500, 800, 1200, 2000, 0, 0, 0 };
        garage.items = prices.Select((price, i) => new CarItem
        {
            itemIcon = new GameObject("Car" + (i + 1)).transform,
            price = price,
            lockState = i == 0 ? 1 : 0,
        }).ToArray();
        garage.CARSPRICE = Many<Text>("Price", 9);
        garage.SelectImages = Many<Image>("SelectImage", 9);
        garage.Select = new Sprite { name = "Select" };
        garage.UnlockImage = Pages("Unlocked", 9);
        garage.LockImage = Pages("Locked", 9);
        garage.Notice = new GameObject("Notice");
        garage.IntroObject = new GameObject("Intro");
        garage.CurrentGold = new GameObject("Coins").AddComponent<Text>();
        return Open(garage);
    }

    /// <summary>Spawns Stage1 to Stage6 by the saved mapInt, at (0, 0, 50) turned by 90 degrees.</summary>
    public static MapClearControl Spawner()
    {
        var spawner = Script<MapClearControl>("Spawner");
        spawner.transform.position = new Vector3(0, 0, 50);
        spawner.transform.eulerAngles = new Vector3(0, 90, 0);
        spawner.Maps = Enumerable.Range(1, 6).Select(i => Prefab("Stage" + i)).ToArray();
        return Open(spawner);
    }

    /// <summary>An effect prefab whose copies remove themselves.</summary>
    public static RemoveReady Effect(string name)
    {
        return Prefab(name).AddComponent<RemoveReady>();
    }

    public static PlayerCar Car(int health, Transform hitEffect)
    {
        var car = Script<PlayerCar>("Car");
        car.gameObject.AddComponent<Collider>();
        car.health = health;
        car.hitEffect = hitEffect;
        return Open(car);
    }

    public static ObstacleScript Obstacle(string name, Transform hitEffect)
    {
        var obstacle = Script<ObstacleScript>(name);
        obstacle.gameObject.AddComponent<MeshRenderer>();
        obstacle.hitEffect = hitEffect;
        obstacle.randomRotation = 30;
        obstacle.removeOnHit = true;
        return Open(obstacle);
    }

    /// <summary>The physics' part: what enters the obstacle's trigger.</summary>
    public static void Collide(ObstacleScript obstacle, Component other)
    {
        obstacle.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    public static ScoreManager Score()
    {
        return Open(Script<ScoreManager>("ScoreManager"));
    }

    public static ResultGameOver GameOver()
    {
        var result = Script<ResultGameOver>("GameOver");
        result.ReturnPanel = new GameObject("ReturnPanel");
        result.myscore = new GameObject("MyScore").AddComponent<Text>();
        result.bestScore = new GameObject("BestScore").AddComponent<Text>();
        return Open(result);
    }
}
