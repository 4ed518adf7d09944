/*
 * Checks the end of a stage. StartStage turns the zone's unit prefab into a one-hit boss with 3000
 * points, then builds the Game scene with the results panel's scoreCalculator, the star field, the
 * Laika check and the bossWatcher. BeatBoss shoots the boss, after which the tests read the
 * ZoneManager's zone flags, the score texts, the rank picture, the buttons and the music. Other
 * tests cover deathWatch ending a two-ship zone, and the statistics and end screens. StartStage
 * fills boss, calc, pm and laika, so it must come before BeatBoss.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J16: the end of a stage, its results and the end of a run.</summary>
public class StageEndTests : Stage
{
    readonly StageScene stage;
    PlayerManager pm;
    scoreCalculator calc;
    checkLaika laika;
    GameObject boss;

    public StageEndTests() { stage = new StageScene(); }

    /// <summary>units[zone] as a boss: health, its blasts, side moves, an attack script and 3000 points.</summary>
    void BossPrefab(int zone)
    {
        // The zone's unit prefab becomes the boss, so the boss spawned for that zone carries these
        // parts.
        GameObject b = stage.units[zone];
        b.AddComponent<SpriteRenderer>().sprite = new Sprite("boss", 4f, 2f);
        b.AddComponent<BoxCollider2D>().size = new Vector2(4f, 2f);
        b.AddComponent<Boss>();
        // A health of 1 lets the single player shot in BeatBoss finish it.
        b.AddComponent<enHealth>().health = 1f;
        b.AddComponent<horizontalMove>().speed = 1f;
        ScorePopUp points = b.AddComponent<ScorePopUp>();
        points.scoreHolder = Host.Prefab("ScoreText");
        points.scoreHolder.AddComponent<Text>();
        points.scoreValue = 3000;
        bossExplosion blast = b.AddComponent<bossExplosion>();
        blast.explosionGO = Host.Prefab("BossBlast");
        blast.explosionGO.AddComponent<SpriteRenderer>();
        blast.finalExplosionGO = Host.Prefab("BossFinalBlast");
        blast.finalExplosionGO.AddComponent<SpriteRenderer>();
        (blast.cooldown, blast.explosionRate, blast.deathColor) = (0.1f, 2, Color.red);
        blast.script = b.AddComponent<Rotation>();
    }

    /// <summary>
    /// Ship 1 (maxima 150 shields, 50 armour, 360 and 180 ammo, 4 missiles, 4 bombs) against the
    /// zone's boss, with the results panel (three sections, rank picture, both buttons), the
    /// star field, the dog check and the bossWatcher; runs the stage's first second.
    /// </summary>
    void StartStage(int gameType, int zone)
    {
        BossPrefab(zone);
        StartScene("Game", () =>
        {
            stage.Build(1, zone);
            GameObject panel = Host.Child(GameObject.Find("Canvas"), "Results");
            calc = panel.AddComponent<scoreCalculator>();
            // Every public Text field of scoreCalculator gets its own child Text, named after the
            // field.
            foreach (FieldInfo f in typeof(scoreCalculator).GetFields().Where(f => f.FieldType == typeof(Text)))
                f.SetValue(calc, Host.Child(panel, f.Name).AddComponent<Text>());
            calc.rankImg = Host.Child(panel, "Rank").AddComponent<Image>();
            calc.rankImgs = Enumerable.Range(0, 5).Select(i => new Sprite("rank" + i)).ToArray();
            // The three sections are boss score, total score and rank, in that order. colors and
            // playSnd run in parallel with them, so sections 0 and 2 play scoreSnd.
            calc.sections = new[] { calc.tbossScore.gameObject, calc.ttotalScore.gameObject, calc.rankImg.gameObject };
            calc.colors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
            calc.playSnd = new[] { true, false, true };
            (calc.cooldown, calc.scoreSnd) = (0.5f, 7);
            calc.continueBtn = Host.Child(panel, "Continue");
            calc.endingBtn = Host.Child(panel, "Ending");
            // Both buttons start hidden; the calculator is expected to show exactly one.
            calc.continueBtn.SetActive(false);
            calc.endingBtn.SetActive(false);
            // The animator starts disabled so a test can see the calculator switch it on.
            calc.animator = panel.AddComponent<Animator>();
            calc.animator.enabled = false;
            (calc.victoryPiece, calc.calmPiece) = (new AudioClip("victory"), new AudioClip("calm"));
            GameObject stars = new GameObject("Stars");
            stars.AddComponent<ParticleSystem>();
            stars.AddComponent<ParticleSystemRenderer>();
            laika = new GameObject("LaikaChecker").AddComponent<checkLaika>();
            laika.spaceDogGO = Host.Prefab("Laika");
            Host.Child(laika.spaceDogGO, "Body").AddComponent<Animator>();
            new GameObject("bossWatcher").AddComponent<bossWatcher>().spaceDog = laika;
        });
        pm = PlayerManager.playerManager;
        // Set after loading. In game type 1 the last boss is zone 20, and in type 2 it is zone 24.
        pm.gameType = gameType;
        Host.Seconds(1f);
        boss = Object.FindObjectOfType<Boss>().gameObject;
    }

    /// <summary>A player shot on the boss takes its last health; the blasts run their course.</summary>
    void BeatBoss()
    {
        // A copy of the ship's first weapon prefab, placed on the boss so it hits at once.
        Object.Instantiate(stage.weapons[0], boss.transform.position, Quaternion.identity);
        Host.Seconds(0.3f);
    }

    static int Status(int zone)
    {
        ZoneManager zones = Object.FindObjectOfType<ZoneManager>();
        // Single throws unless exactly one of the four flags for the zone is set, so each call
        // also checks that.
        return Enumerable.Range(0, 4).Single(i => zones.zoneStatus[zone, i]);
    }

    static AudioSource Music() { return Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>(); }

    [Fact]
    public void ABeatenBossMarksTheZoneScoresTheLeftoversAndShowsContinue()
    {
        StartStage(1, 3);
        Host.Seconds(1.1f);
        (pm.playerShields, pm.playerHealth, pm.playerAmmo, pm.playerSecAmmo, pm.playerMissiles, pm.playerBombs) = (111, 20, 90, 135, 1, 3);
        BeatBoss();
        Assert.False(boss);
        // The beaten zone goes to 3, and its neighbours 2 and 4 go to 2.
        Assert.Equal(new[] { 2, 3, 2 }, new[] { Status(2), Status(3), Status(4) });
        Assert.Equal(("3000", "3000 pts", "3628 pts"), (calc.tbossCrdts.text, calc.tbossScore.text, calc.ttotalScore.text));
        // Leftover points are the percentage of the maximum × 2. 111/150 = 74% → 148, 20/50 = 40%
        // → 80, 90/360 = 25% → 50, 135/180 = 75% → 150, 1/4 → 50, 3/4 → 150. That makes 628 + 3000
        // = 3628, which is rank 2.
        Assert.Equal(new[] { "74%", "[148 pts]", "40%", "[80 pts]", "25%", "[50 pts]", "75%", "[150 pts]", "25%", "[50 pts]", "75%", "[150 pts]" },
            new[] { calc.tshieldsPtg, calc.tshieldsCtr, calc.tarmorPtg, calc.tarmorCtr, calc.tpAmmoPtg, calc.tpAmmoCtr,
                calc.tsAmmoPtg, calc.tsAmmoCtr, calc.tmslePtg, calc.tmsleCtr, calc.tbmbPtg, calc.tbmbCtr }.Select(t => t.text));
        Assert.Equal(calc.rankImgs[2], calc.rankImg.sprite);
        Assert.Equal(3628, pm.playerScore);
        // Sections colour in one at a time: only the boss score is coloured at first, and Continue
        // is still hidden.
        Assert.Equal(calc.colors[0], calc.tbossScore.color);
        Assert.NotEqual(calc.colors[1], calc.ttotalScore.color);
        Assert.False(calc.continueBtn.activeSelf);

        Host.Seconds(1.1f);
        Assert.Equal(calc.colors, calc.sections.Select(s => s.GetComponent<Graphic>().color));
        // After 1.1 s every section is coloured and sound 7 has played twice, for the two sections
        // whose playSnd is true.
        Assert.Equal(2, Music().oneShots.Count(c => c.name == "sfx7"));
        Assert.True(calc.continueBtn.activeSelf);
        Assert.False(calc.endingBtn.activeSelf);
        Assert.True(calc.animator.enabled);
        Assert.Equal(("victory", true, true), (Music().clip.name, Music().isPlaying, Music().loop));
        Host.Seconds(2f);
        // The score is added once and not again in later frames.
        Assert.Equal(3628, pm.playerScore);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void LeftoversScoreUpTo200EachAndTheirSumPicksTheRank()
    {
        StartStage(1, 0);
        (pm.maxShields, pm.maxHealth, pm.maxAmmo, pm.maxSAmmo, pm.maxMsles, pm.maxBombs) = (200, 200, 200, 200, 200, 200);
        Host.Seconds(1.1f);
        int score = pm.playerScore;
        foreach ((int sum, int rank) in new[] { (1200, 0), (950, 0), (949, 1), (800, 1), (799, 2), (600, 2), (599, 3), (400, 3), (399, 4), (0, 4) })
        {
            // The sum is filled 200 at a time: 950 → 200, 200, 200, 200, 150, 0.
            int[] left = Enumerable.Range(0, 6).Select(i => Mathf.Clamp(sum - 200 * i, 0, 200)).ToArray();
            (pm.playerShields, pm.playerHealth, pm.playerAmmo, pm.playerSecAmmo, pm.playerMissiles, pm.playerBombs) = (left[0], left[1], left[2], left[3], left[4], left[5]);
            // Called directly, so each call adds its sum to playerScore. Ranks: 950 and up → 0,
            // 800–949 → 1, 600–799 → 2, 400–599 → 3, below 400 → 4.
            calc.calculateScore();
            Assert.Equal(calc.rankImgs[rank], calc.rankImg.sprite);
            Assert.Equal((sum + 3000) + " pts", calc.ttotalScore.text);
            Assert.Equal(score += sum, pm.playerScore);
        }
        Assert.Equal(("0%", "[0 pts]"), (calc.tbmbPtg.text, calc.tbmbCtr.text));
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(1, 19, false)]
    [InlineData(1, 20, true)]
    [InlineData(2, 20, false)]
    [InlineData(2, 24, true)]
    public void TheLastBossShowsTheEndingButtonAndPlaysTheCalmPiece(int gameType, int zone, bool last)
    {
        StartStage(gameType, zone);
        Host.Seconds(1.1f);
        BeatBoss();
        Host.Seconds(1.1f);
        Assert.Equal((last, !last), (calc.endingBtn.activeSelf, calc.continueBtn.activeSelf));
        Assert.Equal(last ? "calm" : "victory", Music().clip.name);
        // Only game type 2 is checked for the beaten zone being set to 3 here.
        if (gameType == 2) Assert.Equal(3, Status(zone));
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OnlyAFlawlessStageSpawnsTheDogAndCountsIt(bool hit)
    {
        StartStage(1, 0);
        Host.Seconds(1.1f);
        if (hit)
        {
            GameObject rock = new GameObject("Rock");
            rock.transform.position = StageScene.Ship().transform.position;
            rock.AddComponent<BoxCollider2D>().isTrigger = true;
            rock.AddComponent<crashDmg>().dmgDealt = 10;
            // A 10-point crash two frames before the boss falls clears the untouched flag.
            Host.Frames(2);
        }
        BeatBoss();
        GameObject dog = GameObject.Find("Laika(Clone)");
        Assert.Equal((!hit, hit ? 0 : 1), (dog != null, pm.stLaikas));
        if (hit) return;
        // The dog appears at (10,7,0) and counts one stLaika; 1.6 s later its animator is off.
        Assert.Equal(new Vector3(10, 7, 0), dog.transform.position);
        Host.Seconds(1.6f);
        Assert.False(dog.GetComponentInChildren<Animator>().enabled);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void DeathWatchCompletesTheZoneOnceBothShipsAreGone()
    {
        GameObject[] twins = new GameObject[2];
        StartScene("Game", () =>
        {
            stage.Build(1, 7);
            deathWatch watch = new GameObject("deathWatch").AddComponent<deathWatch>();
            watch.ship1 = twins[0] = new GameObject("Twin1");
            watch.ship2 = twins[1] = new GameObject("Twin2");
        });
        PlayerManager.playerManager.gameType = 2;
        Host.Seconds(1f);
        // With one twin gone the zone stays 0. Once both are gone it becomes 3 and the watcher
        // destroys itself.
        Object.Destroy(twins[0]);
        Host.Frames(2);
        Assert.Equal(0, Status(7));
        Object.Destroy(twins[1]);
        Host.Frames(2);
        Assert.Equal(3, Status(7));
        Assert.Null(GameObject.Find("deathWatch"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void StatisticsAndTheEndScreenShowTheRunThenClearTheScore()
    {
        Text[] stats = null;
        StartScene("06_Map", () =>
        {
            PlayerManager p = Object.FindObjectOfType<PlayerManager>();
            (p.stDeaths, p.stUpgrades, p.stSaves, p.playerScore, p.stLaikas, p.nextZone) = (2, 5, 3, 48000, 1, 20);
            dspStatistics dsp = new GameObject("Statistics").AddComponent<dspStatistics>();
            stats = new[] { "Deaths", "Upgrades", "Saves", "Score", "Dogs" }.Select(n => Host.Child(dsp.gameObject, n).AddComponent<Text>()).ToArray();
            (dsp.deathsTxt, dsp.upgradesTxt, dsp.savesTxt, dsp.scoreTxt, dsp.dogTxt) = (stats[0], stats[1], stats[2], stats[3], stats[4]);
        });
        Host.Frames(1);
        Assert.Equal(new[] { "2", "5", "3", "48000", "1" }, stats.Select(t => t.text));
        // A change to stUpgrades shows one frame later.
        PlayerManager.playerManager.stUpgrades++;
        Host.Frames(1);
        Assert.Equal("6", stats[1].text);

        Text score = null;
        btnEnabler buttons = null;
        // The handler stays subscribed, so the second End load below builds a new screen and
        // rebinds score and buttons to it.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            score = new GameObject("EndScore").AddComponent<Text>();
            score.gameObject.AddComponent<gameEndScreen>();
            buttons = new GameObject("Buttons").AddComponent<btnEnabler>();
            buttons.opBtn = Host.Child(buttons.gameObject, "Options");
            buttons.mainBtn = Host.Child(buttons.gameObject, "Main");
            buttons.opBtn.SetActive(false);
            buttons.mainBtn.SetActive(false);
        };
        SceneManager.LoadScene("End");
        Host.Frames(2);
        // The end screen shows the run's 48000 and sets playerScore back to 0.
        Assert.Equal(("48000", 0), (score.text, PlayerManager.playerManager.playerScore));
        Assert.Equal((true, false), (buttons.mainBtn.activeSelf, buttons.opBtn.activeSelf));
        // With nextZone 20 the main button shows and options stays hidden; with 19 it is the other
        // way round.
        PlayerManager.playerManager.nextZone = 19;
        SceneManager.LoadScene("End");
        Host.Frames(2);
        Assert.Equal((false, true), (buttons.mainBtn.activeSelf, buttons.opBtn.activeSelf));
        Assert.Empty(Host.errors);
    }
}
