// The example host: plays Unity's part over the stand-in in stubs/ for one player's run, from a
// saved game it sets up, and prints after each step what the scripts did.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Scenes;

// The saved game, as the rest of the game would have saved it.
PlayerPrefs.SetInt("Best Score", 1000);
PlayerPrefs.SetInt("levelpassed", 3);
PlayerPrefs.SetInt("LEVELUP", 1);
PlayerPrefs.SetInt("NormalLevel", 2);
PlayerPrefs.SetInt("HardUp", 0);
// Stage keys 1 to 10 are saved at 3 and keys 11 and 12 at 1, so this save does not match the
// every-key-at-3 case the special-car tests use.
for (int i = 1; i <= 12; i++) PlayerPrefs.SetInt("CurrentKey" + i, i <= 10 ? 3 : 1);
// Subscribed before anything else, so the menu's ExitLevel at the end shows up as the last printed
// line.
Application.quitting += () => Print("application", "quit");

SceneManager.LoadSceneAsync("Menu");
var menu = Menu();
menu.Map1();
Print("menu Map1", $"scene {SceneManager.GetActiveScene().name}");

var picker = Picker();
// One frame runs the picker's pending Start, so the buttons and pages printed next are read after
// Start has set them up.
Time.Advance(0.1f);
Print("stage picker opens", $"easy {On(picker.MapSelectButtons)} normal {On(picker.MapSelectButtons2)} hard {On(picker.MapSelectButtons3)} difficulty {On(picker.LevelButtons)}");
picker.AfterButton();
Print("AfterButton", $"easy pages {Shown(picker.AnotherMaps)}");
picker.Normal();
Print("Normal", $"Difficulty {PlayerPrefs.GetString("Difficulty")}, pages {Shown(picker.AnotherMaps)} {Shown(picker.AnotherMaps2)} {Shown(picker.AnotherMaps3)}");
picker.BeforeButton2();
Print("BeforeButton2", $"normal pages {Shown(picker.AnotherMaps2)}");
picker.CarBeforeB();
Print("CarBeforeB", $"car previews {Shown(picker.Car1)}");
picker.map3();
Print("map3", $"mapInt {PlayerPrefs.GetInt("mapInt")}");
picker.GoToLoadMap();
Print("GoToLoadMap", $"scene {SceneManager.GetActiveScene().name}");

// Activation inside Spawner() is the only chance the spawner gets before the Find below, since no
// frame passes in between; map3 saved mapInt 3, hence Stage3(Clone).
var spawner = Spawner();
var stage = GameObject.Find("Stage3(Clone)");
Print("stage spawned", $"{stage.name} at {stage.transform.position} turned {stage.transform.eulerAngles}");
Score();
var result = GameOver();
var car = Car(2, Effect("Sparks").transform);
var rocks = new[] { Obstacle("Rock1", Effect("Dust").transform), Obstacle("Rock2", null) };
// This frame runs Start on the score manager, the game-over panel, the car and both rocks; the
// effect prefabs stay inactive, so only their copies are enabled.
Time.Advance(0.1f);
Print("stage starts", $"game-over panel {result.ReturnPanel.activeSelf}, rock yaws {string.Join(" ", rocks.Select(r => r.transform.eulerAngles.y.ToString("0.0")))}");
rocks[0].ResetColor();
Print("Rock1 ResetColor", $"emission {rocks[0].GetComponent<MeshRenderer>().material.GetColor("_EmissionColor")}");
// Car health goes from 2 to 1, so the car survives the hit.
Collide(rocks[0], car);
Print("car hits Rock1", $"health {car.health}, Sparks(Clone) {(bool)GameObject.Find("Sparks(Clone)")}, Dust(Clone) {(bool)GameObject.Find("Dust(Clone)")}, Rock1 shown {rocks[0].gameObject.activeSelf}");
// The effect copies' pending Starts run first in this call, then the clock moves on a second, so
// anything they scheduled within that second also runs here.
Time.Advance(1f);
Print("one second on", $"Sparks(Clone) {(bool)GameObject.Find("Sparks(Clone)")}, Dust(Clone) {(bool)GameObject.Find("Dust(Clone)")}");
// Health 1 drops to 0, and PlayerCar.ChangeHealth then shows the game-over panel; nothing set
// MyScore, so the run's score is 0.
Collide(rocks[1], car);
Print("car hits Rock2", $"health {car.health}, Sparks(Clone) {(bool)GameObject.Find("Sparks(Clone)")}, panel {result.ReturnPanel.activeSelf}: {result.myscore.text} / {result.bestScore.text}");

// The game-over panel's return button brings the player back to the menu, where the garage is.
SceneManager.LoadSceneAsync("Menu");
menu = Menu();
var garage = Garage();
Print("garage opens", $"coins {garage.CurrentGold.text}, notice {garage.Notice.activeSelf}, intro {garage.IntroObject.activeSelf}");
Time.Advance(1.1f);
garage.lockCheck();
Print("garage Start, CheckMan", $"coins {garage.CurrentGold.text}, prices [{string.Join("|", garage.CARSPRICE.Select(t => t.text))}], owned {Shown(garage.UnlockImage)}");
// Scenes.Garage prices car 3 at 500, the amount this purchase takes from the coins.
garage.button3();
Print("button3 buys car 3", $"coins {garage.CurrentGold.text}, saved {PlayerPrefs.GetInt("Best Score")}, Car3 {PlayerPrefs.GetInt("Car3")}, owned {Shown(garage.UnlockImage)}");
// Car 6 is priced 2000.
garage.button6();
Print("button6 with too few coins", $"coins {garage.CurrentGold.text}, Car6 {PlayerPrefs.GetInt("Car6")}, owned {Shown(garage.UnlockImage)}");
// Car 9 has price 0 and is not owned at the start.
garage.button9();
Print("button9 on locked car 9", $"notice {garage.Notice.activeSelf}");
garage.ReCheckMan();
Print("ReCheckMan", $"Car8 {PlayerPrefs.GetInt("Car8")}, Car9 {PlayerPrefs.GetInt("Car9")}");
// Car 3 is owned now, so the press chooses it instead of buying it; Whatcar holds the zero-based
// index, 2.
garage.button3();
Print("button3 on owned car 3", $"Whatcar {PlayerPrefs.GetInt("Whatcar")}, intro {garage.IntroObject.activeSelf}");
// Every saved value is deleted, so the keys printed next read as their defaults, 0 and the empty
// string.
garage.Resets();
Print("Resets", $"Best Score {PlayerPrefs.GetInt("Best Score")}, Whatcar {PlayerPrefs.GetInt("Whatcar")}, Difficulty '{PlayerPrefs.GetString("Difficulty")}'");
menu.ExitLevel();

// The step name is padded to 26 characters so the results line up in one column.
static void Print(string step, string result) => Console.WriteLine($"{step,-26} {result}");
