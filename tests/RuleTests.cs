/*
 * Checks the rules behind the jobs, mostly by setting GameManager fields by hand after a mission
 * starts and then calling PlayerStates or GetDamage directly. Commanded runs cover rock damage,
 * the border, skipped checkpoints and gear limits. Other tests seed PlayerPrefs before Host.Start
 * to check how saved sound and hand choices are read back. Level lookups are checked against the
 * scene's LevelManager data.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Each row sets RepPoint and Health before PlayerStates. With one Rep point left, full health
    /// earns 2 stars and 60 XP, and only the damage tick is done. At health 67, or 34, the result
    /// drops to 1 star and 30 XP. Every row still ends completed.
    /// </summary>
    [Theory]
    [InlineData(TypeOfBoat.FerryShip, 1, 100, 2, 60, "notdone", "done")]
    [InlineData(TypeOfBoat.CargoShip, 1, 100, 2, 60, "notdone", "done")]
    [InlineData(TypeOfBoat.FerryShip, 1, 67, 1, 30, "notdone", "notdone")]
    [InlineData(TypeOfBoat.CargoShip, 0, 34, 1, 30, "notdone", "notdone")]
    public void FerryAndCargoScoring(TypeOfBoat type, int repLeft, float health, int stars, float xp, string repTick, string damageTick)
    {
        StartMission(1, 0);
        Game.RepPoint = repLeft;
        Game.Health = health;
        Game.PlayerStates(type);
        Assert.Equal(stars, Game.Stars);
        Assert.Equal(xp, PlayerPrefs.GetFloat("PlayerXP"));
        Assert.Equal(repTick, Game.imgObjective2.sprite.name);
        Assert.Equal(damageTick, Game.imgObjective3.sprite.name);
        Assert.Equal("completed", Status);
    }

    [Fact]
    public void ReplayingAnEarlierLevelNeverLowersProgress()
    {
        // LevelNo 5 is saved before level 1 is finished, and finishing it must not write 2 over
        // the saved 5.
        PlayerPrefs.SetInt("LevelNo", 5);
        Run("click Career", "click Level1", "click Ship0");
        Game.RepPoint = 0;
        Game.PlayerStates(TypeOfBoat.FerryShip);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelNo"));
    }

    [Fact]
    public void LevelLookupTakesTheLastMatchAndDefaultsWhenNoneMatches()
    {
        // In the scene's data, level 3 has no ferry entry, so the lookup gives an empty Ferry with
        // a null Destination and a Time of 0, and level 1 has no rescue entry. Adding a second
        // level-1 Ferry with XP 5 shows that the later entry is the one returned.
        LevelManager levels = LevelManager.instance;
        Ferry none = levels.GetFerryObjectives(3);
        Assert.Null(none.Destination);
        Assert.Equal(0, none.Time);
        Assert.Equal(0, levels.GetRescueObjectives(1).NoOfPeople);

        levels.FerryObjectives.Add(new Ferry { LevelNo = 1, XP = 5 });
        Assert.Equal(5, levels.GetFerryObjectives(1).XP);
    }

    [Fact]
    public void SteeringIntoTheRockHurtsAndTheFourthHitSinks()
    {
        // Steering at -30 for 4 s hits the rock once, so Health goes from 100 to 67 and the bar
        // reads 0.67. Two GetDamage calls then give 34 and 1. The third sinks the ship, fails the
        // mission and disables GameManager.
        StartMission(1, 0);
        Run("slide Throttle 1", "drag Wheel -30", "wait 4");
        Assert.Equal(67, Game.Health);
        Assert.Equal(0.67f, Game.HealthBar.fillAmount, 2);
        Run("release Wheel", "wait 1");
        Assert.Equal(0, Game.Steering.GetComponent<SteeringWheel>().GetClampedValue());
        Assert.Equal(0, BoatController.instance.direction);

        Game.GetDamage();
        Game.GetDamage();
        Assert.Equal(1, Game.Health);
        Assert.False(Game.PanalGameOver.activeSelf);
        Game.GetDamage();
        Assert.True(Game.PanalGameOver.activeSelf);
        Assert.Equal("failed", Status);
        Assert.False(Game.enabled);
    }

    [Fact]
    public void HarbourImmunityEndsWithTheLevelAndOnLeavingTheHarbour()
    {
        // The first run ends in the harbour, yet the next level-1 run still takes rock damage, so
        // harbour immunity does not carry into a new level. The third run sails 16 s, out past the
        // harbour, and an obstacle placed 10 ahead still costs one 33-point hit.
        StartMission(1, 0);
        SailToHarbour();
        Run("click Home");
        StartMission(1, 0);
        Run("slide Throttle 1", "drag Wheel -30", "wait 4");
        Assert.Equal(67, Game.Health);

        Run("release Wheel", "wait 1", "click Pause", "click Home");
        StartMission(1, 0);
        Run("slide Throttle 1", "wait 16");
        Transform ship = Game.PlayerBoat.transform;
        GameObject.Find("Obstacle").transform.position = ship.position + ship.forward * 10;
        Run("wait 2");
        Assert.Equal(67, Game.Health);
    }

    [Fact]
    public void BorderShowsAMessageForFiveSeconds()
    {
        StartMission(1, 0);
        // Steering at +30 reaches the border, which shows "Border Line!". Five more seconds hide
        // the message.
        Run("slide Throttle 1", "drag Wheel 30", "wait 4");
        Assert.True(Game.txtMsg.enabled);
        Assert.Equal("Border Line!", Game.txtMsg.text);
        Run("wait 5");
        Assert.False(Game.txtMsg.enabled);
    }

    [Fact]
    public void SkippingACheckpointFailsTheRace()
    {
        StartMission(3, 5);
        // Round the first two gates on the right, then back onto the line to the third.
        Run("slide BoatThrottle 1", "drag BoatWheel 30", "wait 1", "release BoatWheel", "wait 2",
            "drag BoatWheel -60", "wait 1", "release BoatWheel", "wait 3");
        // Every gate is gone from CheckpointList, yet checkpointTouched is non-zero, and the race
        // ends failed with 0 stars while PlayerXP reads 100.
        Assert.Empty(Game.CheckpointList);
        Assert.NotEqual(0, Game.checkpointTouched);
        Assert.Equal("failed", Status);
        Assert.Equal(0, Game.Stars);
        Assert.Equal(100, PlayerPrefs.GetFloat("PlayerXP"));
    }

    [Fact]
    public void ThrottleGearsCapTheSpeedAndReverseBrakesFirst()
    {
        StartMission(1, 0);
        BoatController boat = BoatController.instance;
        // First gear holds speed within 0.5 of FirstGearLimit, and second gear lifts it above
        // first gear's cap. Throttle -1 first brakes, and motion is still forward after 2 s. After
        // 15 more seconds the ship moves backward at over 1 m/s.
        Run("slide Throttle 1", "wait 4");
        Assert.InRange(Speed, boat.FirstGearLimit - 0.5f, boat.FirstGearLimit + 0.5f);
        Run("slide Throttle 2", "wait 4");
        Assert.InRange(Speed, boat.FirstGearLimit + 1, boat.SecondGearLimit + 0.5f);

        Run("slide Throttle -1", "wait 2");
        Transform ship = Game.PlayerBoat.transform;
        Assert.True(Vector3.Dot(Game.PlayerBoat.GetComponent<Rigidbody>().velocity, ship.forward) > 0);
        Run("wait 15");
        Assert.True(Vector3.Dot(Game.PlayerBoat.GetComponent<Rigidbody>().velocity, ship.forward) < -1);
    }

    [Fact]
    public void FreshInstallOpensOnlyTheFirstLevel()
    {
        // On a fresh install, opening Career saves LevelNo 1 and only Level1 is clickable.
        // Clicking the locked Level2 does not open ship selection.
        Run("click Career");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
        Assert.True(Find<Button>("Level1").interactable);
        Assert.False(Find<Button>("Level2").interactable);
        Run("click Level2");
        Assert.False(Game.PanelSelelctShip.activeSelf);
    }

    [Fact]
    public void SavedSoundChoiceSetsTheButtonsAndAnyValueButOneIsOff()
    {
        // Music saved as 2, neither 0 nor 1, counts as off: the music is silent at start and
        // MusicOn is the clickable button.
        PlayerPrefs.SetInt("Music", 2);
        Host.Start();
        Assert.False(GameObject.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
        Run("click Settings");
        Assert.True(Find<Button>("MusicOn").interactable);
        Assert.False(Find<Button>("MusicOff").interactable);
        // No SFX key: the buttons keep the scene's state.
        Assert.False(Find<Button>("SFXOn").interactable);
        Assert.True(Find<Button>("SFXOff").interactable);
    }

    [Fact]
    public void RightHandWinsWhenBothLayoutsAreSaved()
    {
        // With both hand keys saved as Yes, the right-hand layout applies: the speed lever sits at
        // x 580 and only RightSelected shows.
        PlayerPrefs.SetString("LeftHand", "Yes");
        PlayerPrefs.SetString("RightHand", "Yes");
        Host.Start();
        Assert.Equal(580, Game.SpeedController.transform.localPosition.x);
        Run("click Settings");
        Assert.True(Find<Image>("RightSelected").enabled);
        Assert.False(Find<Image>("LeftSelected").enabled);
    }

    [Fact]
    public void KeyOnlyCameraControlIgnoresTheMouse()
    {
        // For this key-only control, Mouse X at 1 is ignored and key X at 1 gives 0.04 at speed 2.
        // The mouse-only control built afterwards reads 2 at factor 1.
        var control = new CameraControl(CameraControl.TargetEnum.Distance, KeyCode.X, 2f);
        Run("axis Mouse X 1", "axis X 1");
        Assert.Equal(0.04f, control.Value, 4);
        Assert.Equal(2, new CameraControl(CameraControl.TargetEnum.Distance, CameraControl.MouseCodeEnum.X, 1f).Value, 4);
    }
}
