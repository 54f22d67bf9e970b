/*
 * Plays the game through GameTest's typed commands (click, slide, drag, touch, wait, axis) and
 * checks the panels, counters, saved PlayerPrefs and printed lines that result. Every test starts
 * from cleared prefs and a freshly started host, so LevelNo and PlayerXP stay unset unless a test
 * writes them before clicking Career. StartMission writes LevelNo only for levels above 1, which
 * unlocks that level's button. Tests that call Host.Start partway through restart the scene with
 * the prefs kept, which checks what lasts to the next run. Output captured by Run is matched
 * against lines such as "CollectingSound plays".
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, played through the example's scene and typed commands.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void MenusOpenAndEachBackButtonReturns()
    {
        Run("click Career", "click Level1");
        Assert.True(Game.PanelSelelctShip.activeSelf);
        Run("click PanelSelectShip/Back");
        Assert.True(Game.PanelLevels.activeSelf);
        Run("click PanelLevels/Back", "click Settings");
        Assert.True(Game.PanelSettings.activeSelf);
        Run("click PanelSettings/Back");
        Assert.False(Game.PanelSettings.activeSelf);
        Assert.True(Game.PanelHome.activeSelf);

        // Close after Pause must leave the game-over panel hidden, and leaving through Home after
        // Pause must put Time.timeScale back at 1, so a pause does not carry into the menus.
        Run("click Career", "click Level1", "click Ship0", "click Pause", "click Close");
        Assert.False(Game.PanalGameOver.activeSelf);
        Run("click Pause", "click Home");
        Assert.True(Game.PanelHome.activeSelf);
        Assert.False(Game.PanelHUD.activeSelf);
        Assert.True(Game.CameraUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelsUnlockUpToTheSavedLevelAndOpenTheirShips()
    {
        // A saved LevelNo of 3 makes Level3 clickable but not Level4. Level3's ship page opens on
        // racing boat id 5 and has no Next button to page on.
        PlayerPrefs.SetInt("LevelNo", 3);
        Run("click Career");
        Assert.True(Find<Button>("Level3").interactable);
        Assert.False(Find<Button>("Level4").interactable);

        Run("click Level3");
        Assert.Equal(TypeOfBoat.RacingBoat, Game.ShipType);
        Assert.Equal(5, Game.ShipID);
        Assert.NotNull(GameObject.Find("Ship5"));
        Assert.Null(GameObject.Find("Next"));
    }

    [Fact]
    public void ShipSelectionPagesWithinTheTypeAndKeepsShipId()
    {
        // Prev on the first ship keeps ShipID at 0, and three Next clicks stop at 2, so paging
        // stays within ships 0 to 2. Prev then Ship1 spawns FerryB, and going back to Roaming
        // resets ShipID to 0.
        Run("click Career", "click Level1", "click Prev");
        Assert.Equal(0, Game.ShipID);
        Run("click Next", "click Next", "click Next");
        Assert.Equal(2, Game.ShipID);
        Run("click Prev", "click Ship1");
        Assert.Equal("FerryB(Clone)", Game.PlayerBoat.name);
        Run("click Pause", "click Home", "click Roaming");
        Assert.Equal(0, Game.ShipID);
    }

    [Fact]
    public void FerryCollectsRepPointsAndStopsInTheHarbour()
    {
        // Level 1 with ship 0 starts with two Rep points, and SailToHarbour passes both. With
        // RepPoint at 0 the finish gives 3 stars and 90 XP and raises LevelNo from 1 to 2.
        // txtSpeed must read like "Speed : 12.34 m/s", with two decimals.
        StartMission(1, 0);
        Assert.Equal(2, Game.RepPoint);
        string said = SailToHarbour();
        Assert.Equal(0, Game.RepPoint);
        Assert.Matches(@"^Speed : \d+\.\d\d m/s$", Game.txtSpeed.text);
        Assert.InRange(Timer.instance.TimeLeft, 0, 90);
        Assert.Contains("CollectingSound plays", said);
        Assert.Contains("[ad]", said);
        Assert.True(Game.PanalGameOver.activeSelf);
        Assert.Equal("completed", Status);
        Assert.Equal(3, Game.Stars);
        Assert.Equal(90, PlayerPrefs.GetFloat("PlayerXP"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
    }

    [Fact]
    public void CargoShipDeliversWithItsOwnXp()
    {
        // LevelNo 2 is saved first so Level2 is open. One Next from Level2's first ship reaches
        // Ship4, CargoB, and the same harbour run pays 120 XP where the ferry paid 90.
        PlayerPrefs.SetInt("LevelNo", 2);
        Run("click Career", "click Level2", "click Next", "click Ship4");
        Assert.Equal("CargoB(Clone)", Game.PlayerBoat.name);
        SailToHarbour();
        Assert.Equal("completed", Status);
        Assert.Equal(120, PlayerPrefs.GetFloat("PlayerXP"));
    }

    [Fact]
    public void RaceThroughEveryCheckpointWinsAndSavesItsXp()
    {
        // Racing boat 5 is driven with its own lever, BoatThrottle, and the ordinary speed lever
        // is hidden. Eight seconds at full throttle passes every checkpoint and leaves
        // checkpointTouched at 0. The win pays 150 XP and saves LevelNo 4.
        StartMission(3, 5);
        Assert.False(Game.SpeedController.activeInHierarchy);
        Run("slide BoatThrottle 1", "wait 8");
        Assert.Equal(0, Game.checkpointTouched);
        Assert.Equal("completed", Status);
        Assert.Equal(3, Game.Stars);
        Assert.Equal(150, PlayerPrefs.GetFloat("PlayerXP"));
        Assert.Equal(4, PlayerPrefs.GetInt("LevelNo"));
    }

    [Fact]
    public void EachRescueCountsDownAndTheLastWins()
    {
        // Each Rescue click takes one person off: after two clicks the count is 1 and no game-over
        // panel shows, so the third click, reaching zero, is what wins.
        StartMission(4, 6);
        Run("click Rescue", "click Rescue");
        Assert.Equal(1, Game.NoOfPeopleToRescue);
        Assert.False(Game.PanalGameOver.activeSelf);
        Run("click Rescue");
        Assert.Equal("completed", Status);
        Assert.Equal(60, PlayerPrefs.GetFloat("PlayerXP"));
    }

    [Fact]
    public void RoamingSpawnsAnyShipAtARoamingPointWithItsControls()
    {
        // Roaming spawns the chosen ship at one of RoamingSpawnPoints, matched here by x only.
        // Picking rescue boat 6 next removes the earlier FerryC and hides both the speed lever and
        // the camera button.
        Run("click Roaming", "click Ship2");
        Assert.Equal("FerryC(Clone)", Game.PlayerBoat.name);
        Assert.Contains(Game.RoamingSpawnPoints, p => p.position.x == Game.PlayerBoat.transform.position.x);
        Assert.True(Game.SpeedController.activeInHierarchy);

        Run("click Pause", "click Home", "click Roaming", "click Ship6");
        Assert.Equal("RescueBoat(Clone)", Game.PlayerBoat.name);
        Assert.Null(GameObject.Find("FerryC(Clone)"));
        Assert.False(Game.SpeedController.activeInHierarchy);
        Assert.False(Game.buttonChangeCam.activeInHierarchy);

        // The old rig lasts to the frame's end: each new rig is the new ship's own.
        Run("click Pause", "click Home", "click Roaming", "click Ship5");
        Assert.Same(Game.PlayerBoat.transform, Game.TPSCam.transform.parent);
        Run("click Pause", "click Home");
        // A career mission started straight after roaming must also parent the TPS rig to its own
        // ship, and the rig's first child camera becomes ActiveCamera.
        StartMission(4, 6);
        Assert.Same(Game.PlayerBoat.transform, Game.TPSCam.transform.parent);
        Assert.Same(Game.TPSCam.transform.GetChild(0).GetComponent<Camera>(), Game.ActiveCamera);
    }

    [Fact]
    public void RunningOutOfTimeFailsTheMission()
    {
        StartMission(1, 0);
        // With TimeLeft set to 1, waiting 1.1 s runs the timer out. The failure plays
        // LevelFailedSound, hides the timer object and leaves LevelNo at 1.
        Timer.instance.TimeLeft = 1;
        string said = Run("wait 1.1");
        Assert.Contains("LevelFailedSound plays", said);
        Assert.Equal("failed", Status);
        Assert.False(Game.TimerObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
    }

    [Fact]
    public void PauseFreezesResumeGoesOnRetryReloads()
    {
        StartMission(1, 0);
        Run("slide Throttle 1", "wait 1", "click Pause");
        // Position and TimeLeft are read after Pause, so the next second of waiting must change
        // neither. After Resume, z grows again because the throttle is still at 1.
        Vector3 at = Game.PlayerBoat.transform.position;
        float left = Timer.instance.TimeLeft;
        Run("wait 1");
        Assert.Equal(at.z, Game.PlayerBoat.transform.position.z);
        Assert.Equal(left, Timer.instance.TimeLeft);
        Assert.Equal("pause", Status);

        Run("click Resume", "wait 1");
        Assert.False(Game.PanalGameOver.activeSelf);
        Assert.True(Game.PlayerBoat.transform.position.z > at.z);

        // Retry must reload the scene: GameManager.instance becomes a new object, the home panel
        // shows, no object tagged Player remains and time runs at scale 1.
        GameManager before = Game;
        string said = Run("click Pause", "click Retry");
        Assert.Contains("EngineLoop plays", said);
        Assert.NotSame(before, Game);
        Assert.True(Game.PanelHome.activeSelf);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CamerasSwitchTheRigFollowsAndLeversAnswerTouches()
    {
        StartMission(1, 0);
        // Finger 0 moves 91 px left and sets leftValue to 1. Finger 1 moves 56 px up and sets
        // Speed to 1.
        Run("touch 0 Began 391 204", "touch 0 Moved 300 204", "touch 1 Began 640 204", "touch 1 Moved 640 260");
        Assert.Equal(1, SteeringController.instance.leftValue);
        Assert.Equal(1, SteeringController.instance.Speed);
        // A throttle touch lifted short of a gear step leaves no hold on its finger.
        Run("touch 1 Ended 640 260", "touch 1 Began 640 204", "touch 1 Moved 640 210", "touch 1 Ended 640 210",
            "touch 1 Began 100 100", "touch 1 Moved 100 160");
        Assert.Equal(1, SteeringController.instance.Speed);

        // The first ChangeCam hides the first-person camera and the deck and makes the TPS rig's
        // camera active. After 2 s at full throttle that camera sits about 8 above and 15 back
        // along z from the ship, to one decimal.
        Run("click ChangeCam");
        Assert.False(Game.FPSCam.activeSelf);
        Assert.False(SteeringController.instance.Deck.activeSelf);
        Assert.Same(Game.TPSCam.transform.GetChild(0).GetComponent<Camera>(), Game.ActiveCamera);
        Run("slide Throttle 1", "wait 2");
        Vector3 offset = Game.ActiveCamera.transform.position - Game.PlayerBoat.transform.position;
        Assert.Equal(8, offset.y, 1);
        Assert.Equal(-15, offset.z, 1);

        Run("click ChangeCam");
        Assert.True(Game.FPSCam.activeSelf);
        Assert.Same(Game.FPSCam.GetComponent<Camera>(), Game.ActiveCamera);
    }

    [Fact]
    public void SoundSettingsSilenceTheGameAndLastToTheNextRun()
    {
        // Turning music and SFX off stops MenuMusic at once and swaps which button is
        // interactable. With SFX off, passing a Rep point within 4 s prints no CollectingSound.
        Assert.True(GameObject.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
        string said = Run("click Settings", "click MusicOff", "click SFXOff");
        Assert.Contains("MenuMusic stops", said);
        Assert.True(Find<Button>("MusicOn").interactable);
        Assert.False(Find<Button>("MusicOff").interactable);
        Run("click PanelSettings/Back");
        said = Run("click Career", "click Level1", "click Ship0", "slide Throttle 1", "wait 4");
        Assert.Equal(1, Game.RepPoint);
        Assert.DoesNotContain("CollectingSound", said);

        // Host.Start restarts with the prefs kept, so the music stays silent and both Off buttons
        // stay disabled.
        Host.Start();
        Assert.False(GameObject.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
        Run("click Settings");
        Assert.False(Find<Button>("MusicOff").interactable);
        Assert.False(Find<Button>("SFXOff").interactable);
    }

    [Fact]
    public void HandLayoutMovesTheControlsAndLastsToTheNextRun()
    {
        // LeftHand moves the speed lever to x -580 and the wheel to x 490. Seeing the same
        // positions after Host.Start shows the layout is read back from prefs.
        Run("click Settings", "click LeftHand");
        Assert.Equal(-580, Game.SpeedController.transform.localPosition.x);
        Assert.Equal(490, Game.Steering.transform.localPosition.x);
        Assert.True(Find<Image>("LeftSelected").enabled);

        Host.Start();
        Assert.Equal(-580, Game.SpeedController.transform.localPosition.x);
        Assert.Equal(490, Game.Steering.transform.localPosition.x);
    }

    [Fact]
    public void TempDestinationRevealsTheFinalHarbour()
    {
        // Level 28's FinalDestination28 stays inactive until the run reaches the temporary
        // destination. Finishing there saves LevelNo 29.
        StartMission(28, 0);
        GameObject harbour = LevelManager.instance.FinalDestination28;
        Assert.False(harbour.activeInHierarchy);
        SailToHarbour();
        Assert.True(harbour.activeInHierarchy);
        Assert.Equal("completed", Status);
        Assert.Equal(29, PlayerPrefs.GetInt("LevelNo"));
    }

    [Fact]
    public void AiShipFollowsItsPathAndTheMenuBoatRocks()
    {
        // Runs on the menu scene with no mission. Over 2 s the AIShip moves forward along z with x
        // unchanged to one decimal. MenuBoat's roll changes but, mapped from 0..360 to -180..180,
        // stays within about 5 degrees.
        Transform ai = GameObject.Find("AIShip").transform;
        Transform boat = GameObject.Find("MenuBoat").transform;
        Vector3 start = ai.position;
        float roll = boat.eulerAngles.z;
        Run("wait 2");
        Assert.True(ai.position.z > start.z);
        Assert.Equal(start.x, ai.position.x, 1);
        Assert.NotEqual(roll, boat.eulerAngles.z);
        float tilt = boat.eulerAngles.z > 180 ? boat.eulerAngles.z - 360 : boat.eulerAngles.z;
        Assert.InRange(tilt, -5.01f, 5.01f);
    }

    [Fact]
    public void CameraControlReadsItsMouseAxisElseItsKey()
    {
        // Key Z at 1 gives Zoom 0.02. A scroll of 0.1 then gives -0.2 while Z is still held, so a
        // non-zero mouse axis is read in place of the key. With both back at zero, Zoom is 0.
        Run("axis Z 1");
        Assert.Equal(0.02f, Host.Zoom.Value, 4);
        Run("axis Mouse ScrollWheel 0.1");
        Assert.Equal(-0.2f, Host.Zoom.Value, 4);
        Run("axis Mouse ScrollWheel 0", "axis Z 0");
        Assert.Equal(0, Host.Zoom.Value);
    }
}
