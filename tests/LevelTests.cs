/*
 * Tests the gameplay scene by driving it the way a player would. Every test begins with Play.Start
 * on GamePlay1, with a level for some tests, then feeds Play.Run commands such as tap, wait,
 * enter, click and key. The asserts read several kinds of state: scene components, which objects
 * Play.Shown finds shown or hidden, the static Global flags, PlayerPrefs, Engine.Drawn and the
 * text collected in Play.Log.
 */
using GlobalConstant;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Each row pairs a level with the target time, timer use and player movement that the level
    /// setup must produce; levels 2 and 4 differ only in whether the player may move, and level 6
    /// is the only row with a 100-second timer in use.
    /// </summary>
    [Theory]
    [InlineData(2, 120, false, true)]
    [InlineData(4, 120, false, false)]
    [InlineData(6, 100, true, false)]
    public void LevelSetupFollowsTheCurrentLevel(int level, float targetTime, bool useTimer, bool playerMoves)
    {
        Play.Start("GamePlay1", level);
        // The player has to start on the level's own marker, named playerPosition followed by the
        // level number.
        Assert.Equal(Engine.Find("playerPosition" + level).transform.position, Engine.Find("Player").transform.position);
        Assert.Equal(level, Global.targetKill);
        Assert.Equal(targetTime, Global.targetTime);
        Assert.Equal(useTimer, Global.useTimer);
        // Play.Shown takes space-separated names, and a leading ! means the object must be hidden;
        // for level 2 this checks ObjectsShowInLevel2 shown and ObjectsShowInLevel3 hidden.
        Play.Shown("ObjectsShowInLevel" + level + " !ObjectsShowInLevel" + (level + 1));
        Assert.Equal(playerMoves, Play.Get<levelHandler>("levelHandler").AllowToMovePlayer());
    }

    [Fact]
    public void TutorialHoldsTheTimerUntilATap()
    {
        Play.Start("GamePlay1");
        Play.Run("wait 1");
        // Before any tap, a banner is requested and the tutorial is the single texture drawn,
        // while the timer stays at 120 through a full second.
        Assert.Contains("Ad: banner requested", Play.Log);
        Assert.Equal("txtTutorial", Assert.Single(Engine.Drawn).texture.name);
        Assert.Equal(120, Play.Get<Timer>("timer").targetTime);
        // Only the tap removes the tutorial overlay and lets the countdown start.
        Play.Run("tap", "wait 1");
        Assert.Empty(Engine.Drawn);
        Assert.True(Play.Get<Timer>("timer").targetTime < 120);
    }

    [Fact]
    public void CountdownRunsOutAndTheLevelIsLost()
    {
        Play.Start("GamePlay1", 14);
        Play.Run("tap", "wait 0.5");
        // The timer text is minutes and seconds; half a second after the tap, level 14 shows 1:19.
        Assert.Equal("1:19", Play.Get<Text>("timeText").text);
        // After 78 more seconds, 0:01 is left and the level is still on.
        Play.Run("wait 78");
        Assert.Equal("0:01", Play.Get<Text>("timeText").text);
        Play.Shown("gameOn !gameOver");
        // Two further seconds run the clock out: the text stops at 0:00, the game-over flag is
        // set, the panels swap and an interstitial ad is shown.
        Play.Run("wait 2");
        Assert.Equal("0:00", Play.Get<Text>("timeText").text);
        Assert.True(Global.isGameOver);
        Play.Shown("gameOver !gameOn");
        Assert.Contains("Ad: interstitial shown", Play.Log);
    }

    [Fact]
    public void TruckAtTheStopPointGetsThePushButtonAndTheFireBar()
    {
        Play.Start("GamePlay1");
        Play.Run("tap");
        // The push button and fire bar stay hidden until the truck reaches the StopPoint, which
        // also freezes its rigidbody and hides the running panel.
        Play.Shown("!pushbtn !Slider");
        Play.Run("enter StopPoint Player");
        Assert.True(Play.Get<Rigidbody>("Player").isKinematic);
        Play.Shown("pushbtn Slider !gameOn");
    }

    /// <summary>
    /// With MissionUnlock at 1, a win raises it to 2, while at 3 it stays 3.
    /// </summary>
    [Theory]
    [InlineData(1, 2)]
    [InlineData(3, 3)]
    public void SprayingPutsTheFireOutAndWinsTheLevel(int unlocked, int unlockedAfter)
    {
        Play.Start("GamePlay1");
        PlayerPrefs.SetInt("MissionUnlock", unlocked);
        // The fire's ParticleSystem is fetched early because the win destroys its object, after
        // which Engine.Find returns null.
        ParticleSystem fire = Play.Get<ParticleSystem>("fire");
        Play.Run("tap", "enter StopPoint Player");
        // The fire bar starts at 50 once the truck has stopped.
        Assert.Equal(50, Play.Get<Slider>("fireBar").value);
        Play.Run("click GamePlay btnClick btnThrought", "wait 1");
        Assert.True(Play.Get<ParticleSystem>("waterpartical").isPlaying);
        Play.Shown("waterspray !rcccamera");
        Play.Run("click GamePlay btnClick StopWater", "wait 1");
        // Stopping the water leaves part of the bar, between 1 and 49, and the bar must not change
        // during the next second without water.
        float left = Play.Get<Slider>("fireBar").value;
        Assert.InRange(left, 1, 49);
        Assert.False(Play.Get<ParticleSystem>("waterpartical").isPlaying);
        Play.Run("wait 1");
        Assert.Equal(left, Play.Get<Slider>("fireBar").value);
        // Three more seconds of spraying empty the bar, remove the fire, set the success flag and
        // update MissionUnlock.
        Play.Run("click GamePlay btnClick btnThrought", "wait 3");
        Assert.Equal(0, Play.Get<Slider>("fireBar").value);
        Assert.Null(Engine.Find("fire"));
        Assert.False(fire.isPlaying);
        Assert.True(Global.isSuccess);
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("MissionUnlock", 1));
        // The success panel comes with a delay: hidden right after the win, shown four seconds
        // later, with one interstitial by then.
        Play.Shown("!gameSucces !gameOn");
        Play.Run("wait 4");
        Play.Shown("gameSucces");
        Assert.Equal(1, Play.Count("Ad: interstitial shown"));
        // btnNext shows a second interstitial and returns to scene index 0, where after a short
        // wait the weapon menu is shown rather than the first menu.
        Play.Run("click GamePlay btnClick btnNext");
        Assert.Equal(2, Play.Count("Ad: interstitial shown"));
        Assert.Equal(0, Application.loadedLevel);
        Play.Run("wait 0.05");
        Play.Shown("WeponMenu !firstMenu");
    }

    [Fact]
    public void PauseResumeRestartAndMenu()
    {
        Play.Start("GamePlay1");
        // Pausing shows an interstitial, and the timer must not move during two paused seconds,
        // then run again after resume.
        Play.Run("tap", "wait 1", "click GamePlay btnClick btnpause");
        Assert.Equal(1, Play.Count("Ad: interstitial shown"));
        float left = Play.Get<Timer>("timer").targetTime;
        Play.Run("wait 2");
        Assert.Equal(left, Play.Get<Timer>("timer").targetTime);
        Play.Run("click GamePlay btnClick btnResume", "wait 1");
        Assert.True(Play.Get<Timer>("timer").targetTime < left);
        Play.Run("click GamePlay btnClick btnRestart");
        // Restart reloads GamePlay1, so the load line appears twice counting the first start.
        Assert.Equal(2, Play.Count("Scene loaded: GamePlay1"));
        // Going to the menu shows the second interstitial, and the first menu appears after a
        // short wait.
        Play.Run("click GamePlay btnClick btnMenu");
        Assert.Equal(2, Play.Count("Ad: interstitial shown"));
        Play.Run("wait 0.05");
        Play.Shown("firstMenu !WeponMenu");
    }

    [Fact]
    public void CallerAndOfficerMessagesAppearAtTheirTimes()
    {
        // Level 3 at cumulative times 3.1, 6.1, 9.1, 10.1, 14.1, 16.1 and 17.1 seconds; at 10.1
        // the caller panel is hidden and the officer shows its first line, and at 17.1 both panels
        // are hidden.
        Play.Start("GamePlay1", 3);
        (float wait, string caller, string officer)[] steps =
        {
            (3.1f, "Is this Fire Bridge Office?", ""),
            (3, "There is fire in a car.", ""),
            (3, "Please Come Fast.", ""),
            (1, null, "Ok We got the address."),
            (4, null, "We are there in few minutes."),
            (2, null, "Thanks to Inform."),
            (1, null, null),
        };
        foreach ((float wait, string caller, string officer) in steps)
        {
            Play.Run("wait " + wait);
            // The caller panel must show only when caller is not null, and the officer panel only
            // when officer has text; an empty officer string stands for a panel that is still
            // hidden before its first line.
            Assert.Equal(caller != null, Engine.Find("TxtPanel").activeSelf && Engine.Find("CallerText").activeSelf);
            Assert.Equal(officer != null && officer != "", Engine.Find("OfficerPanel").activeSelf && Engine.Find("OfficerText").activeSelf);
            // A null expectation means the panel is hidden but its Text keeps the last line it
            // showed.
            Assert.Equal(caller ?? "Please Come Fast.", Play.Get<Text>("CallerText").text);
            Assert.Equal(officer ?? "Thanks to Inform.", Play.Get<Text>("OfficerText").text);
        }
    }

    [Fact]
    public void CamerasSwitchAndTheTruckSoundStopsOnAWin()
    {
        // At level 4 the level camera is active just after the tap and the truck camera ten
        // seconds later; the truck sound is off then, on 18 seconds later, and off again after
        // five seconds of spraying at the StopPoint.
        Play.Start("GamePlay1", 4);
        Play.Run("tap");
        Play.Shown("level_cam4 !firBurgade_Cam");
        Play.Run("wait 10");
        Play.Shown("firBurgade_Cam !level_cam4");
        Assert.False(Play.Get<AudioSource>("CarAudio").isPlaying);
        Play.Run("wait 18");
        Assert.True(Play.Get<AudioSource>("CarAudio").isPlaying);
        Play.Run("enter StopPoint Player", "click GamePlay btnClick btnThrought", "wait 5");
        Assert.False(Play.Get<AudioSource>("CarAudio").isPlaying);
    }

    [Fact]
    public void FiremenChangeStateAndPatrolAfterTwentySeconds()
    {
        Play.Start("GamePlay1");
        // The patrol and the changeState flag must switch on between 19.9 and 20.1 seconds after
        // the start.
        Play.Run("wait 19.9");
        Assert.False(Play.Get<PatrolBehavior>("FireMen").enabled);
        Play.Run("wait 0.2");
        Assert.True(Play.Get<Animator>("FireMen").Bools["changeState"]);
        Assert.True(Play.Get<PatrolBehavior>("FireMen").enabled);
    }

    [Fact]
    public void PeopleAtTheTriggerAreRemovedAndNotifiedOnceInSixSeconds()
    {
        Play.Start("GamePlay1");
        Animator notification = Play.Get<Animator>("AnimNotifiy");
        // Entering the trigger destroys the person, counts it in DestroyCount and raises the
        // notification; closeAnim lowers it again.
        Play.Run("enter Destroyobject wordan");
        Assert.Null(Engine.Find("wordan"));
        Assert.Equal(1, Global.DestroyCount);
        Assert.True(notification.Bools["isCloseNotification"]);
        Play.Run("click Destroyobject AnimationEvent closeAnim");
        Assert.False(notification.Bools["isCloseNotification"]);
        Person("wordan2");
        // A second person entering at once is counted but does not raise the notification, while a
        // third entering six seconds later does.
        Play.Run("enter Destroyobject wordan2");
        Assert.Equal(2, Global.DestroyCount);
        Assert.False(notification.Bools["isCloseNotification"]);
        Person("wordan3");
        Play.Run("wait 6", "enter Destroyobject wordan3");
        Assert.True(notification.Bools["isCloseNotification"]);
    }

    /// <summary>
    /// Builds another person the trigger accepts, tagged wordan and with a Collider.
    /// </summary>
    static void Person(string name)
    {
        GameObject person = new GameObject(name);
        person.tag = "wordan";
        person.AddComponent<Collider>();
    }

    [Fact]
    public void ActivatingThePointControllerEnablesEachGenerationPoint()
    {
        Play.Start("GamePlay1");
        // The generation points stay disabled until the PointController is activated, and then
        // genPoints1 and genPoints2 both switch on.
        Assert.False(Play.Get<GeneratePoints>("genPoints1").enabled);
        Play.Run("click PointController SetActive true");
        Assert.True(Play.Get<GeneratePoints>("genPoints1").enabled);
        Assert.True(Play.Get<GeneratePoints>("genPoints2").enabled);
    }

    [Fact]
    public void RescueEventOpensTheDoorAndHandsOverControl()
    {
        Play.Start("GamePlay1");
        // ShowRescu enables the door animator and hands control from controller to
        // rescueController.
        Play.Run("click GenRescueTeam ShowRescu");
        Assert.True(Play.Get<Animator>("DoorAnim").enabled);
        Play.Shown("rescueController !controller");
    }
}
