/*
 * Drives the registered scenes with the host's own wait, press and click lines, and checks what
 * each scene shows, saves, plays and loads next. Each test gets a fresh instance, so its console
 * output is captured apart and the prefs start empty. Most tests start a scene directly and feed
 * it lines through Feed, and AssertLoadsAfter checks the change of scene to within a tenth of a
 * second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using PowerType = GameManager.PowerType;

/// <summary>
/// The host's scenes on the engine loop, fed lines as the host feeds its input.
/// </summary>
public class SceneTests
{
    readonly StringWriter output = new StringWriter();

    public SceneTests()
    {
        Console.SetOut(output);
        // DeleteAll reads the prefs file first and then empties the values in memory, so nothing
        // saved by an earlier test or run carries into this one.
        PlayerPrefs.DeleteAll();
        Scenes.Register();
    }

    /// <summary>
    /// Stops at the first line that Program.Execute answers with anything but null, failing the
    /// test before later lines run.
    /// </summary>
    static void Feed(params string[] lines)
    {
        foreach (var line in lines)
            Assert.Null(Program.Execute(line));
    }

    /// <summary>
    /// The scene stays until about that many seconds from now, then the next one loads.
    /// </summary>
    static void AssertLoadsAfter(float seconds, string next)
    {
        var current = Engine.SceneName;
        // Invariant formatting writes the number with a dot whatever the culture. For 0.9 the
        // scene must stay the same through 0.8 s and have changed by 1.0 s.
        Feed(FormattableString.Invariant($"wait {seconds - 0.1f}"));
        Assert.Equal(current, Engine.SceneName);
        Feed("wait 0.2");
        Assert.Equal(next, Engine.SceneName);
    }

    static Text TextOf(string name) => GameObject.Find(name).GetComponent<Text>();

    static Dictionary<PowerType, UIScoreBar> Gauges() => Object.FindObjectOfType<UIScoreGauge>().UIScoreBarDictionary;

    [Fact]
    public void HostStartsOnTheGivenSceneFeedsItsInputAndReportsWrongLines()
    {
        // The third line is no command, so Main is expected to report it as skipped and still
        // return 0. Return and a one-second wait reach StageSelect, whose Stage1 object shows in
        // the output.
        Console.SetIn(new StringReader("press Return\nwait 1\nfly away\n"));
        Assert.Equal(0, Program.Main(new[] { "Title" }));
        Assert.Contains("scene Title", output.ToString());
        Assert.Contains("skipped: fly away", output.ToString());
        Assert.Contains("Stage1 (", output.ToString());
    }

    [Fact]
    public void StoryTypesTheWholeMessageChangesTheSubtitlesThenLoadsTheTitle()
    {
        Engine.Start("Story");
        Feed("wait 1.1");
        var subtitle = TextOf("EnglishText").text;
        Assert.NotEqual("", subtitle);
        Feed("wait 1.1");
        // The typed text is expected to equal FirstMessage once its full-width spaces are removed.
        Assert.Equal(Scenes.FirstMessage, TextOf("StoryText").text.Replace("　", ""));
        Feed("wait 2");
        Assert.NotEqual(subtitle, TextOf("EnglishText").text);
        // About 19 seconds after the start the story is expected to have handed over to Title;
        // Space goes there at once.
        Feed("wait 15");
        Assert.Equal("Title", Engine.SceneName);

        Engine.Start("Story");
        Feed("press Space");
        Assert.Equal("Title", Engine.SceneName);
    }

    [Fact]
    public void TitleReturnPlaysTheSoundAndLoadsStageSelectAfterAPause()
    {
        Engine.Start("Title");
        Feed("press Return");
        Assert.Contains("sound decide", output.ToString());
        AssertLoadsAfter(0.9f, "StageSelect");
    }

    [Fact]
    public void CreditButtonLoadsCreditWhoseCaptionSlidesInAndReturnButtonGoesBack()
    {
        Engine.Start("Title");
        Feed("click CreditButton", "wait 2");
        Assert.Equal("Credit", Engine.SceneName);
        var caption = (RectTransform)GameObject.Find("Caption").transform;
        // Two seconds in, the caption's anchors are expected to span the full width, with x
        // running from 0 to 1.
        Assert.Equal((0f, 1f), (caption.anchorMin.x, caption.anchorMax.x));
        Feed("click ReturnButton");
        Assert.Equal("Title", Engine.SceneName);
    }

    [Fact]
    public void StageSelectGreysLockedStagesSkipsThemAndLoadsTheChosenOne()
    {
        PlayData.PutClearStageId(1);
        PlayData.PutClearStageId(2);
        Engine.Start("StageSelect");
        Feed("wait 0.1");
        var grey = new Color(0.3f, 0.3f, 0.3f);
        // With stages 1 and 2 cleared, stages 1 to 3 are expected in normal colour and stages 4
        // and 5 in the grey.
        Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(1, 5).Select(i => TextOf("Stage" + i).color.Equals(grey)));

        // One LeftArrow is expected to bring the cursor over Stage3 within a second; Return then
        // stores 3 as the playing stage.
        Feed("press LeftArrow", "wait 1");
        Assert.Equal(GameObject.Find("Stage3").transform.position.x, GameObject.Find("SelectCursor").transform.position.x, 3);
        Feed("press Return");
        Assert.Equal(3, PlayData.GetPlayingStageId());
        AssertLoadsAfter(1f, "Stage003");
    }

    [Fact]
    public void Stage001TutorialAdvancesOnePerReturnBeforeBallsFlyAndStage002FliesAtOnce()
    {
        Engine.Start("Stage001");
        Feed("wait 0.1");
        // Each tutorial message must hold for a second with no ball out and give way to the next
        // on Return. After the last message the tutorial object is gone and balls fly within half
        // a second.
        foreach (var message in Scenes.TutorialMessages)
        {
            Assert.Equal(message, TextOf("TutorialText").text);
            Feed("wait 1");
            Assert.Empty(Object.FindObjectsOfType<Ball>());
            Feed("press Return");
        }
        Assert.Null(GameObject.Find("Tutorial"));
        Feed("wait 0.5");
        Assert.NotEmpty(Object.FindObjectsOfType<Ball>());

        Engine.Start("Stage002");
        Feed("wait 0.5");
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.NotEmpty(Object.FindObjectsOfType<Ball>());
    }

    [Fact]
    public void BallMeetingThePlayerRaisesItsGaugeLowersTheOthersAndGoesBackToThePool()
    {
        Engine.Start("Stage002");
        Feed("wait 0.1");
        var player = Object.FindObjectOfType<Player>();
        var ball = Object.FindObjectOfType<EnemyManager>().FireShot(PowerType.BLUE, player.transform.position, 0, 0);
        Engine.Frame();
        var gauges = Gauges();
        // One blue hit is expected to leave blue at 5 and red and green at -2, and the ball is
        // expected to go inactive, back in the pool.
        Assert.Equal((-2, 5, -2), (gauges[PowerType.RED].value, gauges[PowerType.BLUE].value, gauges[PowerType.GREEN].value));
        Assert.False(ball.gameObject.activeSelf);
        Assert.Contains("sound se_maoudamashii_system35", output.ToString());
        Assert.Equal(1, player.GetComponentInChildren<ParticleSystem>().particleCount);
    }

    [Fact]
    public void FullGaugeEndsTheStageWithTheGodInThePlayersPlaceThenLoadsGameResult()
    {
        Engine.Start("Stage002");
        Feed("wait 0.1");
        var gauges = Gauges();
        // With red at 100, one frame is expected to end the stage, and the three values are
        // expected to be stored as play data.
        gauges[PowerType.GREEN].value = 80;
        gauges[PowerType.BLUE].value = 90;
        gauges[PowerType.RED].value = 100;
        Engine.Frame();

        var player = Object.FindObjectOfType<Player>();
        Assert.False(player.GetComponent<Renderer>().enabled);
        Assert.Equal(player.transform.position, GameObject.Find("God").transform.position);
        Assert.Empty(Object.FindObjectsOfType<Ball>());
        Assert.True(GameObject.Find("ResultParticle").GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("sound se_maoudamashii_effect11", output.ToString());
        var stored = PlayData.GetPlayData();
        Assert.Equal((100, 80, 90), (stored[PowerType.RED], stored[PowerType.GREEN], stored[PowerType.BLUE]));
        AssertLoadsAfter(7.5f, "GameResult");
    }

    [Fact]
    public void TwoGaugesGiveTheirAngelAndOneGivesItsMonsterWithTheFailSound()
    {
        // Red 100 with blue 80 is expected to bring AngelBlue, and green 100 with the others under
        // 80 to bring MonsterGreen. Across both runs the fail sound line is expected exactly
        // twice.
        foreach (var (red, green, blue, character) in new[] { (100, 0, 80, "AngelBlue"), (79, 100, 0, "MonsterGreen") })
        {
            Engine.Start("Stage002");
            Feed("wait 0.1");
            var gauges = Gauges();
            gauges[PowerType.BLUE].value = blue;
            gauges[PowerType.GREEN].value = green;
            gauges[PowerType.RED].value = red;
            Engine.Frame();
            Assert.NotNull(GameObject.Find(character));
        }
        Assert.Equal(2, output.ToString().Split('\n').Count(line => line == "sound se_maoudamashii_effect12"));
    }

    [Fact]
    public void FullClearShowsTheGodsTextsSavesTheStageAndPlaysTheEnding()
    {
        PlayData.PutPlayData(new Dictionary<PowerType, int> { [PowerType.RED] = 90, [PowerType.GREEN] = 90, [PowerType.BLUE] = 90 });
        PlayData.PutPlayingStageId(2);
        Engine.Start("GameResult");
        // With all three at 90 on stage 2, the texts show by 2.1 s and the percentages by 3.1 s.
        // Stage 2 is saved as cleared by 6.1 s, the ending image shows by 9.6 s and Title loads by
        // 15.6 s.
        Feed("wait 2.1");
        Assert.Equal("GameClear 神になった。", TextOf("MessageTitleText").text);
        Assert.Equal("汝の願い、聞きどけて進ぜよう。\n汝に神の力を授ける。", TextOf("MessageText").text);
        Feed("wait 1");
        Assert.Equal(new[] { "90%", "90%", "90%" }, new[] { "RedText", "GreenText", "BlueText" }.Select(name => TextOf(name).text));
        Feed("wait 3");
        Assert.Equal(new[] { 2 }, PlayData.GetClearStageIdList());
        Feed("wait 3.5");
        Assert.Null(GameObject.Find("BlackCover"));
        Assert.True(GameObject.Find("EndingImage").GetComponent<Image>().color.a > 0.5f);
        Feed("wait 6");
        Assert.Equal("Title", Engine.SceneName);
    }

    [Fact]
    public void SingleGaugeShowsTheMonsterSavesNothingAndSceneButtonGoesToTitleAtOnce()
    {
        PlayData.PutPlayData(new Dictionary<PowerType, int> { [PowerType.RED] = 90, [PowerType.GREEN] = 10, [PowerType.BLUE] = 10 });
        Engine.Start("GameResult");
        // With red at 90 and the others at 10, the monster texts show, Title follows by 6.1 s and
        // no stage is saved; SceneButton leaves at once.
        Feed("wait 1.1");
        Assert.Equal("GameOver 化け物になった。", TextOf("MessageTitleText").text);
        Assert.Equal("汝のような凡愚にはその醜い姿が相応しい。", TextOf("MessageText").text);
        Feed("wait 5");
        Assert.Equal("Title", Engine.SceneName);
        Assert.Empty(PlayData.GetClearStageIdList());

        Engine.Start("GameResult");
        Feed("wait 0.1", "click SceneButton");
        Assert.Equal("Title", Engine.SceneName);
    }

    [Fact]
    public void SWritesTheScreenOnceOnly()
    {
        File.Delete("screenshot.png");
        Engine.Start("Story");
        Feed("press S");
        Assert.Contains("StorySceneManager (0.00, 0.00)", File.ReadAllText("screenshot.png"));
        File.Delete("screenshot.png");
        Feed("press S");
        Assert.False(File.Exists("screenshot.png"));
        Assert.Single(output.ToString().Split('\n'), line => line == "screenshot screenshot.png");
    }
}
