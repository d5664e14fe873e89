using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the game through the start program: clicks, animation events and frames, one test a job,
/// then the rules the jobs rest on. The engine is static, so the tests run one at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Holds everything printed since this test's constructor ran, because Engine.Print and Host
    /// both write to Console.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Must come before Host.Start, so the boot's LoadScene line is captured too.
        Console.SetOut(output);
        // Boot resets Time.timeScale to 1 and loads the title scene, so a scene or a zero time
        // scale left by the last test doesn't carry over.
        Host.Start();
    }

    /// <summary>
    /// Read afresh on each use, because Host.Scripts is replaced whenever a scene is built, for
    /// instance after StartToBtn.
    /// </summary>
    private static AttackSystem Attack => Script<AttackSystem>();

    private static T Script<T>()
    {
        // Single throws if the current scene has none or several scripts of that type.
        return Host.Scripts.OfType<T>().Single();
    }

    private static T Get<T>(string name) where T : UnityEngine.Object
    {
        // Keys are inspector field names, and same-named fields share one object, so it is the
        // object the scripts see. A missing name or another type throws.
        return (T)Host.Objects[name];
    }

    private static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            // Host.Run ends with Engine.LoadPending, so a click that loads a scene has its new
            // scripts in place before the next line runs.
            Host.Run(line);
        }
    }

    /// <summary>
    /// Taps the cued side, each time letting one frame pass for Update to count the stage.
    /// </summary>
    private static void Hit(int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            // The cued side is read again before every tap, and wait 0.02 gives exactly one frame,
            // because Math.Round(0.02 * 50) is 1.
            Run(Attack.randomNumber1 == 1 ? "click LeftAttack" : "click RightAttack", "wait 0.02");
        }
    }

    /// <summary>
    /// The side opposite the current cue, used to send a tap that should break the combo.
    /// </summary>
    private static string WrongSide => Attack.randomNumber1 == 1 ? "click RightAttack" : "click LeftAttack";

    private string[] Lines()
    {
        // TrimEntries also strips the carriage return left by Windows line endings, so exact
        // comparisons work.
        return output.ToString().Split('\n', StringSplitOptions.TrimEntries);
    }

    private int Cues()
    {
        // The count keeps growing over the test, so callers save a baseline and compare later
        // counts to it.
        return Lines().Count(line => line.EndsWith("TipsAnim.SetTrigger(ClickFade)"));
    }

    [Fact]
    public void TitleIntroChainsItsAnimationsThenShowsTapToStart()
    {
        Run("event BgAnimation.BgAnim", "event XianwengAnimation.XianWengAnim", "event People2Animation.People2Anim",
            "event People1Animation.People1Anim", "event FontAnimation.FontAnim", "event StartAnim.IsStartAnim");
        // Only SetTrigger lines are kept, and their order is checked as well as their content.
        Assert.Equal(new[]
        {
            "XianwengAnim.SetTrigger(ClickOn)", "People2Anim.SetTrigger(ClickOn)", "People1Anim.SetTrigger(ClickOn)",
            "FontAnim.SetTrigger(ClickOn)", "Redeye1.SetTrigger(ClickRedOn)", "Redeye2.SetTrigger(ClickRedOn)",
            "Redeye1.SetTrigger(ClickRedOn)", "Redeye2.SetTrigger(ClickRedOn)",
        }, Lines().Where(line => line.Contains("SetTrigger")));
        Assert.False(Get<GameObject>("MainStart").activeSelf);
        Assert.True(Get<GameObject>("TapToStart").activeSelf);
    }

    [Fact]
    public void StartButtonLoadsTheFightAndItsRoundTimer()
    {
        Run("click StartToBtn", "wait 0.02");
        Assert.Contains("LoadScene(SampleScene)", Lines());
        Assert.Equal("30s", Get<Text>("countdownText").text);
    }

    [Fact]
    public void TapOnTheCuedSideScoresAndTheOtherSideBreaksTheCombo()
    {
        Run("click StartToBtn");
        int cues = Cues();
        Hit();
        // Tuples compare every value in one assert, so a failure shows all of them together.
        Assert.Equal((1f, 1, 1, "1"), (Attack.CurrentNum, Attack.Combo, Attack.MaxComboNum, Get<Text>("CombNum").text));
        Assert.Equal(cues + 1, Cues());
        Assert.True(Get<Image>("hitImage").enabled);
        Assert.Contains("ComboAnim.SetTrigger(ClickCombo)", Lines());
        Assert.Contains("AttackSound.Play()", Lines());
        // Read before the wrong-side tap, so the expected miss animation is the one chosen by the
        // state at that moment.
        string missAnim = Attack.randomNumber2 == 1 ? "LeftMissAnim" : "RightMissAnim";
        Run(WrongSide, "event ComboAnim.ComboFinished");
        Assert.Equal((1f, 0), (Attack.CurrentNum, Attack.Combo));
        Assert.Contains(missAnim + ".SetTrigger(ClickMiss)", Lines());
        Assert.Contains("MissSound.Play()", Lines());
        Assert.Contains("Combo.SetTrigger(ClickFade)", Lines());
    }

    [Fact]
    public void ReachingEachTargetMovesToTheNextStageAndStageFourShowsFail()
    {
        Run("click StartToBtn");
        Hit();
        // The third argument compares to three decimal places, which allows for float rounding.
        Assert.Equal(0.8f, Get<Image>("HealthBar").fillAmount, 3);
        Hit(4);
        Assert.Equal((2, 0f, 1f), (Attack.CurrentLevel, Attack.CurrentNum, Get<Image>("HealthBar").fillAmount));
        Assert.Equal((false, true), (Get<Image>("Level1").enabled, Get<Image>("Level2").enabled));
        Assert.True(Get<Image>("Flash").enabled);
        Assert.Contains("LevelNext.Play()", Lines());
        // Host.Run takes events as SCRIPT.METHOD and resolves a public parameterless method by
        // reflection.
        Hit(10 + 15 + 19);
        Assert.Equal(4, Attack.CurrentLevel);
        Assert.False(Get<GameObject>("Fail").activeSelf);
        Hit();
        Assert.True(Get<GameObject>("Fail").activeSelf);
    }

    [Fact]
    public void HealStepsBackOneStageOnlyOnce()
    {
        Run("click StartToBtn");
        Hit(6);
        Run("click AddHealth", "wait 0.02");
        Assert.Equal((1, 0f), (Attack.CurrentLevel, Attack.CurrentNum));
        Assert.False(Get<Button>("AddHealth").interactable);
        Assert.Contains("Weapon2Anim.SetTrigger(ClickOff)", Lines());
        Hit(5);
        Run("click AddHealth", "wait 0.02");
        Assert.Equal(2, Attack.CurrentLevel);
    }

    [Fact]
    public void InspectViewHidesThePlayAndCancelRestoresIt()
    {
        string[] play = { "HealthBarGO", "LeftHandGO", "RightHandGO", "LeftTipsGO", "RightTipsGO", "RestoreGO", "Set", "Gun", "MaxGo" };
        string[] buttons = { "LeftAttack", "RightAttack", "InspectOpen" };
        Run("click StartToBtn", "click InspectOpen", "click LeftAttack", "click RightAttack");
        Assert.All(play, name => Assert.False(Get<GameObject>(name).activeSelf));
        Assert.All(buttons, name => Assert.False(Get<Button>(name).interactable));
        Assert.True(Get<GameObject>("Popo").activeSelf);
        Assert.Equal(0f, Attack.CurrentNum);
        Run("click InspectCancel");
        Assert.All(play, name => Assert.True(Get<GameObject>(name).activeSelf));
        Assert.All(buttons, name => Assert.True(Get<Button>(name).interactable));
        Assert.False(Get<GameObject>("Popo").activeSelf);
    }

    [Fact]
    public void PortraitIsAcceptedOnlyAtItsStageAndAcceptingWins()
    {
        Run("click StartToBtn", "click Inspect", "event InspectLightAnim.InspectFlashFinished");
        Assert.Equal("Inspect" + (Attack.LevelRandom - 1), Get<Image>("InspectImg").sprite.name);
        Assert.Contains("InspectingAnim.SetTrigger(ClickInspectLight)", Lines());
        Assert.Contains("InspectErrorAnim.SetTrigger(ClickError)", Lines());
        // The cap of 30 taps keeps the loop finite if the stage never reaches LevelRandom. The
        // asserts after it then fail instead of the test hanging.
        for (int i = 0; i < 30 && Attack.CurrentLevel != Attack.LevelRandom; i++)
        {
            Hit();
        }
        Run("event InspectLightAnim.InspectFlashFinished");
        Assert.Contains("InspectAcceptAnim.SetTrigger(ClickAccept)", Lines());
        Run("event WinSkip.InspectAcceptFinished");
        Assert.True(Get<GameObject>("Win").activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void RoundTimerRunsOutAfterThirtySecondsAndShowsFail()
    {
        // 29.9 s rounds to 1495 frames of 0.02 s. The next wait 0.2 adds 10 more, which carries
        // the total past 30 s.
        Run("click StartToBtn", "wait 29.9");
        Assert.Equal("1s", Get<Text>("countdownText").text);
        Assert.False(Get<GameObject>("Fail").activeSelf);
        Run("wait 0.2");
        Assert.Equal("0s", Get<Text>("countdownText").text);
        Assert.True(Get<GameObject>("Fail").activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void GunCoolsDownThenFiresThreeHitsAndCloses()
    {
        // wait 2.9 runs 145 frames and wait 0.2 runs 10, one either side of the three-second mark.
        Run("click StartToBtn", "wait 2.9");
        Assert.Equal("1s", Get<Text>("WeaponcountdownText").text);
        Run("wait 0.2");
        Assert.Equal("", Get<Text>("WeaponcountdownText").text);
        Assert.Contains("WeaponAnim.SetTrigger(ClickOn)", Lines());
        Run("click Weapon");
        int cues = Cues();
        Assert.Equal(3f, Script<CountdownTimer>().WeapontimeRemaining);
        Assert.True(Get<GameObject>("ShootingGo").activeSelf);
        Assert.Contains("ShootingAnim.SetTrigger(ClickOn)", Lines());
        // 70 frames with no new cue line, checked against the baseline taken just after firing.
        Run("wait 1.4");
        Assert.Equal(cues, Cues());
        foreach (string left in new[] { "2", "1", "0" })
        {
            Run("click ShootingBtn");
            Assert.Equal(left, Get<Text>("CurrentBulletTxt").text);
        }
        Assert.Equal((3f, 3, "3"), (Attack.CurrentNum, Attack.Combo, Get<Text>("CombNum").text));
        Run("wait 0.02");
        Assert.Equal(3, Script<CountdownTimer>().CurrentBellet);
        Assert.Equal(cues + 1, Cues());
        // Opens the gun a second time to check that closing it mid-volley leaves the ammo count as
        // it was.
        Run("click Weapon", "click ShootingBtn", "click ShootCloseBtn", "event Shooting.ShootOff");
        Assert.Equal(2, Lines().Count(line => line == "ShootingAnim.SetTrigger(ClickOff)"));
        Assert.Equal((3, cues + 2), (Script<CountdownTimer>().CurrentBellet, Cues()));
        Assert.False(Get<GameObject>("ShootGo").activeSelf);
    }

    [Fact]
    public void FullGaugeGivesSevenSecondsInWhichEitherSideScores()
    {
        Run("click StartToBtn");
        Hit(4);
        Assert.Equal(36f, Get<Image>("mask").rectTransform.sizeDelta.y, 3);
        Hit(7);
        Assert.Equal(10, Attack.MaxComboNum);
        Assert.True(Get<Button>("MaxBtn").interactable);
        Assert.Contains("MaxAnim.SetTrigger(ClickMax)", Lines());
        Run("click MaxBtn");
        Assert.Equal((true, 0), (Script<DynamicMaskExample>().MaxBool, Attack.MaxComboNum));
        Assert.Contains("FireAnim.SetTrigger(ClickOn)", Lines());
        float score = Attack.CurrentNum;
        // 345 frames stay just under seven seconds. The following wait 0.2 crosses it.
        Run(WrongSide, "wait 6.9");
        Assert.Equal(score + 1, Attack.CurrentNum);
        Assert.True(Script<DynamicMaskExample>().MaxBool);
        Run("wait 0.2");
        Assert.False(Script<DynamicMaskExample>().MaxBool);
        Assert.Contains("FireAnim.SetTrigger(ClickOff)", Lines());
    }

    [Fact]
    public void PauseStopsTimeAndTheMenusResumeRestartOrLeave()
    {
        // Engine.Frame multiplies deltaTime by Time.timeScale, so while the scale is 0 these 50
        // frames add no time and coroutine waits don't shrink.
        Run("click StartToBtn", "click PauseBtn", "wait 1");
        Assert.True(Get<GameObject>("PausePan").activeSelf);
        Assert.Equal(30f, Script<CountdownTimer>().timeRemaining);
        Run("click ClosePause", "wait 1");
        Assert.False(Get<GameObject>("PausePan").activeSelf);
        Assert.Equal(29f, Script<CountdownTimer>().timeRemaining, 3);
        CountdownTimer before = Script<CountdownTimer>();
        Run("click PauseBtn", "click Restart");
        // Restart rebuilds SampleScene, which replaces Host.Scripts with new instances, so a
        // reference held from before is a different object.
        Assert.NotSame(before, Script<CountdownTimer>());
        Assert.Equal((1f, 30f), (Time.timeScale, Script<CountdownTimer>().timeRemaining));
        Run("click PauseBtn", "click ComeBackMain");
        // Only the latest LoadScene line matters, because the log also has the earlier loads.
        Assert.Equal("LoadScene(Start)", Lines().Last(line => line.StartsWith("LoadScene")));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ComboIsLostWhenNoHitComesWithinTheCue()
    {
        Run("click StartToBtn");
        Hit();
        // 33 frames keep the combo, and the 2 frames after them end it, which brackets the cue
        // window between 0.66 s and 0.70 s.
        Run("wait 0.66");
        Assert.Equal(1, Attack.Combo);
        Run("wait 0.04");
        Assert.Equal(0, Attack.Combo);
    }

    [Fact]
    public void HealAtStageOneStaysAtStageOne()
    {
        Run("click StartToBtn");
        Hit();
        Run("click AddHealth", "wait 0.02");
        Assert.Equal((1, 0f, true), (Attack.CurrentLevel, Attack.CurrentNum, Attack.Level1Bool));
    }

    [Fact]
    public void PauseHoldsThePowerUpAndTheCues()
    {
        Run("click StartToBtn");
        Hit(10);
        Run("click MaxBtn", "click PauseBtn");
        int cues = Cues();
        // The cue count and the power-up are checked across eight paused seconds, which is longer
        // than the seven-second power-up lasts.
        Run("wait 8");
        Assert.True(Script<DynamicMaskExample>().MaxBool);
        Assert.Equal(cues, Cues());
        Run("click ClosePause", "wait 7");
        Assert.False(Script<DynamicMaskExample>().MaxBool);
    }
}
