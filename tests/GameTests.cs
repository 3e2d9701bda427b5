/*
 * Drives the game from xUnit facts through HostedGame, which takes text commands such as "click
 * Name", "wait seconds", "tap", "input Field text" and "gui Label" and returns the output they
 * caused, checked here as text. Most facts start on the home screen with HostedGame.Home() and
 * reach play or game over with Play, Merge and Until before asserting. They also read shared
 * statics directly: Game.player, Game.audioManager, Game.model, TutScene.enterType and
 * HostedGame's Board and Tiles. A later start over the same Dir checks what an earlier one saved,
 * and some facts set the ad and billing test switches or the APP_CENTER_URL variable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideRia;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does, run from the host.</summary>
public class GameTests
{
    /// <summary>
    /// With no scene named, the game goes through LoadingScene, falls back to the local config,
    /// starts Umeng before HomeScene, and shows no rank yet.
    /// </summary>
    [Fact]
    public void StartFallsBackToNoConfigStartsAnalyticsAndOpensHome()
    {
        var g = new HostedGame();
        Assert.Contains("== LoadingScene", g.All);
        Assert.Contains("gui label: Loading", g.All);
        // The text Until returns must include the HomeScene marker itself: without it IndexOf
        // would give -1 and the order check below would fail even though Umeng started.
        string s = g.Until("== HomeScene");
        Assert.Contains(">>>Load config from local", s);
        Assert.Contains("Umeng: StartWithAppKeyAndChannelId YOUR_UMENG_APP_KEY android", s);
        Assert.True(s.IndexOf("Umeng: Start") < s.IndexOf("== HomeScene"));
        Assert.Contains("DropRank: World rank: --", s);
        Assert.DoesNotContain("Exception", g.All);
    }

    [Fact]
    public void OpeningAGameSceneDirectlyGoesThroughLoadingAndBack()
    {
        // Each scene opened on its own must log itself first, detour through LoadingScene, then
        // reach itself again.
        foreach (var scene in new[] { "HomeScene", "PlayScene", "GameOverScene" })
        {
            var g = new HostedGame(scene);
            Assert.StartsWith("== " + scene + "\n", g.All);
            Assert.Contains("== LoadingScene", g.All);
            Assert.Contains("== " + scene, g.Until("== " + scene));
            // PlayScene's board reads the player in Awake, before the detour starts, as in the editor.
            if (scene != "PlayScene") Assert.DoesNotContain("Exception", g.All);
        }
    }

    [Fact]
    public void HomeShowsNoRanksAndOpensLeaderboardStoreMoreGamesAndPowerUps()
    {
        var g = HostedGame.Home();
        Assert.Contains("DropRank: World rank: --\n", g.All);
        Assert.Contains("PopRank: World rank: --\n", g.All);
        Assert.Contains("Social: leaderboard UI opened", g.Run("click Rank"));
        string s = g.Run("click Store");
        Assert.Contains("Amount: 1000\n", s);
        Assert.Contains("CloseStore.Close", s);
        // Once the store is closed, nothing named CloseStore appears in the next click's output.
        Assert.DoesNotContain("CloseStore", g.Run("click CloseStore"));
        // Each MoreGames click moves to the next link: the first gives more-game-1, the second
        // more-game-2.
        Assert.Contains("OpenURL: https://apps.example.com/more-game-1", g.Run("click MoreGames"));
        Assert.Contains("OpenURL: https://apps.example.com/more-game-2", g.Run("click MoreGames"));
        Assert.Contains("TotalPrice: 0\n", g.Run("click BuyPowerUps"));
    }

    [Fact]
    public void ModeButtonsGoThroughTheTutorialOnlyBeforeTheFirstGame()
    {
        var g = HostedGame.Home();
        // Before any finished game, Pop goes through the tutorial, which records a first Pop game;
        // Finish then starts that mode.
        Assert.Contains("== TutScene", g.Run("click Pop"));
        Assert.Equal(TutScene.EnterType.FirstGamePopModel, TutScene.enterType);
        Assert.Contains("== PlayScene", g.Run("click Finish"));
        Assert.Equal(Game.Model.Pop, Game.model);
        g.Until("== GameOverScene");
        // The game-over fact finds its Home button only after waits of 2 and 1.1 seconds, so 3.5 s
        // here leaves room before clicking it.
        g.Run("wait 3.5", "click Home");
        string s = g.Run("click Drop");
        Assert.Contains("== PlayScene", s);
        Assert.DoesNotContain("TutScene", s);
        Assert.Equal(Game.Model.Drop, Game.model);
        // The 3 s wait matches the 0.2 + 2.8 s the Drop fact waits after Ready... Go! before
        // counting tiles.
        Assert.Contains("== HomeScene", g.Run("wait 3", "click Pause", "click Home"));
        // The Tutorial button enters with NormalTut, and Finish there returns home instead of
        // starting a game.
        Assert.Contains("== TutScene", g.Run("click Tutorial"));
        Assert.Equal(TutScene.EnterType.NormalTut, TutScene.enterType);
        Assert.Contains("== HomeScene", g.Run("click Finish"));
    }

    [Fact]
    public void DropGameClearsScoresCombosSpawnsWarnsAndEndsOnTheGameOverScreen()
    {
        var g = HostedGame.Home();
        g.Run("click Drop", "click Finish");
        // Ready... Go! is logged within 0.2 s of play starting; 2.8 s later, 3 s in all, the board
        // holds 8 tiles.
        Assert.Contains("ReadyGo: Ready... Go!", g.Run("wait 0.2"));
        g.Run("wait 2.8");
        Assert.Equal(8, HostedGame.Tiles.Count);
        // The predicate is checked against the merged total that g.Sum reports: a pair making
        // exactly 10 is cleared, leaving Before - 2 tiles, and scores 10, which also becomes the
        // best and flies up as +10.
        string s = g.Merge(n => n == 10);
        Assert.Equal(g.Before - 2, HostedGame.Tiles.Count);
        Assert.Contains("Score: 10\n", s);
        // In play, the Best label's text itself starts with Best:, hence the doubled word, unlike
        // the game-over label.
        Assert.Contains("Best: Best: 10\n", s);
        Assert.Contains("FlyScore(Clone): +10\n", s);
        // A second clear in a row counts as combo 2 and adds 15, taking the score from 10 to 25.
        s = g.Merge(n => n == 10);
        Assert.Contains("Number: <combo_2>", s);
        Assert.Contains("Score: 25\n", s);
        int count = HostedGame.Tiles.Count;
        // New tiles must arrive within 4.1 s without any merge.
        g.Run("wait 4.1");
        Assert.True(HostedGame.Tiles.Count > count);
        // Up to 180 half-second steps, 90 s of game time, end early once Board goes null; the
        // first time a column holds more than 5 tiles, 0.3 s later each tile's goLight must be on
        // exactly when its column is over 5.
        for (int i = 0; i < 180 && HostedGame.Board != null; i++)
        {
            if (HostedGame.Tiles.GroupBy(c => c.coord.col).Any(c => c.Count() > 5))
            {
                g.Run("wait 0.3");
                var high = HostedGame.Tiles.GroupBy(c => c.coord.col).Where(c => c.Count() > 5).Select(c => c.Key).ToList();
                Assert.All(HostedGame.Tiles, c => Assert.Equal(high.Contains(c.coord.col), c.tile.goLight.activeSelf));
                break;
            }
            g.Run("wait 0.5");
        }
        g.Until("== GameOverScene");
        // After 3.5 s on the game-over screen the score has rolled to its final 25, which becomes
        // the Drop best and the first counted game.
        s = g.Run("wait 3.5");
        Assert.Contains("Score: 25\n", s);
        Assert.Contains("Best: 25\n", s);
        Assert.Contains("GetAward.OnGetAwardButton", s);
        Assert.Equal(25, Game.player.bestDropModel);
        Assert.Equal(1, Game.player.gameTimes);
        Assert.Contains("== HomeScene", g.Run("click Home"));
        Assert.DoesNotContain("Exception", g.All);
    }

    [Fact]
    public void PopGamePopsTilesIntoEmptyCellsAndEndsWhenTheBoardIsFull()
    {
        var g = HostedGame.Home();
        g.Play("Pop");
        // Pop uses a 5-row board that starts with 6 tiles and has 8 after 2 s.
        Assert.Equal(5, HostedGame.Board.rows);
        Assert.Equal(6, HostedGame.Tiles.Count);
        g.Run("wait 2");
        Assert.Equal(8, HostedGame.Tiles.Count);
        // The peak tile count over up to 90 s of half-second steps must reach exactly 25, after
        // which the game ends on its own and counts as one game.
        int most = 0;
        for (int i = 0; i < 180 && HostedGame.Board != null; i++)
        {
            most = Math.Max(most, HostedGame.Tiles.Count);
            g.Run("wait 0.5");
        }
        Assert.Equal(25, most);
        Assert.Contains("== GameOverScene", g.All);
        Assert.Equal(1, Game.player.gameTimes);
    }

    [Fact]
    public void PowerUpsDoubleBombAndFreezeThenBuyMoreWithCoins()
    {
        var g = HostedGame.Home();
        g.Play("Drop");
        // The click spends the single starting DoubleScore, leaving 0.
        string s = g.Run("click DoubleScore");
        Assert.Contains("PlayScene Use Powerup 【DoubleScore】", s);
        Assert.Contains("DoubleScoreAmount: 0\n", s);
        // With double score on, the merged total is scored twice: a pair adding to 7 must show
        // Score: 14.
        Assert.Contains("Score: " + 2 * g.Sum + "\n", g.Merge(n => n <= 10));
        g.Run("wait 5.1");
        int count = HostedGame.Tiles.Count;
        // HostedGame.Tap gives a tap command aimed at the chosen tile; the bomb removes just that
        // tile and spends the only bomb.
        s = g.Run("click Bomb", HostedGame.Tap(HostedGame.Tiles[0]));
        Assert.Contains("BombAmount: 0\n", s);
        Assert.Equal(count - 1, HostedGame.Tiles.Count);
        Assert.Contains("PauseTimeAmount: 0\n", g.Run("click PauseTime"));
        // With time paused, 4.5 s pass without a new tile, so the count stays where the bomb left
        // it.
        g.Run("wait 4.5");
        Assert.Equal(count - 1, HostedGame.Tiles.Count);

        // With no bombs left, Bomb offers 3 more for 600 coins instead of using one.
        s = g.Run("click Bomb");
        Assert.Contains("ItemAmount: x 3\n", s);
        Assert.Contains("ItemPrice: 600\n", s);
        // At 0 coins, BuyItem opens the store instead of buying.
        Assert.Contains("CloseStore.Close", g.Run("click BuyItem"));
        // Each ad item pays 100 coins, as the store fact shows, so six clicks make the 600 needed.
        for (int i = 0; i < 6; i++) g.Run("click StoreItemCell(Clone)", "wait 0.2");
        Assert.Equal(600, Game.player.coins);
        // Back at the offer, BuyItem spends all 600 coins, adds 3 bombs and closes the offer, so
        // ItemPrice is gone from the screen.
        g.Run("click CloseStore", "click BuyItem");
        s = g.Screen;
        Assert.Contains("BombAmount: 3\n", s);
        Assert.DoesNotContain("ItemPrice", s);
        Assert.Equal(0, Game.player.coins);
    }

    [Fact]
    public void RemoveDeadTilesRemovesStonesWithItsTips()
    {
        var g = HostedGame.Home();
        g.Play("Drop");
        // With no tile worth 10 or more, there is nothing to remove.
        Assert.Contains("Tips: No Dead Tiles!", g.Run("click RemoveDeadTiles"));
        // A merge over 10 leaves one tile holding the sum, 6 and 7 giving 13; RemoveDeadTiles then
        // clears such tiles, leaving none at 10 or above.
        g.Merge(n => n > 10);
        Assert.Contains(HostedGame.Tiles, c => c.tile.number == g.Sum);
        Assert.Contains("Tips: Remove Dead Tiles Success!", g.Run("click RemoveDeadTiles"));
        Assert.DoesNotContain(HostedGame.Tiles, c => c.tile.number >= 10);
    }

    [Fact]
    public void PauseStopsSpawningAndOffersContinueAwardBuyReplayAndHome()
    {
        var g = HostedGame.Home();
        g.Play("Drop");
        Assert.Contains("Paused: Paused", g.Run("click Pause"));
        int count = HostedGame.Tiles.Count;
        // While paused, 6 s pass with no new tile, and the WatchAD button has appeared.
        string s = g.Run("wait 6");
        Assert.Equal(count, HostedGame.Tiles.Count);
        Assert.Contains("WatchAD.OnWatchADButton", s);
        var p = Game.player;
        Assert.Contains("AwardAmount: +", g.Run("click WatchAD", "wait 0.5"));
        // The ad reward is either at least 10 coins or one power-up: the three kinds start at one
        // each, so 3 becomes 4.
        Assert.True(p.coins >= 10 || p.itemDoubleAmount + p.itemBombAmount + p.itemClockAmount == 4);
        // Continue closes the pause dialog and spawning resumes, so 4 s later there are more
        // tiles.
        Assert.DoesNotContain("Paused", g.Run("click Continue"));
        g.Run("wait 4");
        Assert.True(HostedGame.Tiles.Count > count);
        g.Run("click Pause");
        Assert.Contains("TotalPrice: 0\n", g.Run("click OnBuyPowerUpButton"));
        Assert.Contains("== PlayScene", g.Run("click Replay"));
        Assert.Contains("== HomeScene", g.Run("wait 3", "click Pause", "click Home"));
    }

    [Fact]
    public void GameOverRollsScoreGivesTheGiftCoinsAdAwardAndMoreGamesThenReplays()
    {
        var g = new HostedGame("GameOverScene");
        g.Until("== GameOverScene");
        // Opened directly, the game-over screen keeps the background music stopped; Replay at the
        // end starts it.
        Assert.False(Game.audioManager.bgAudioSource.isPlaying);
        string s = g.Run("wait 2");
        // The rolled score 2000 stays below the best 3000, so no new best is marked.
        Assert.Contains("Score: 2000\n", s);
        Assert.Contains("Best: 3000\n", s);
        Assert.DoesNotContain("NewBest", g.All);
        // The Home button shows only after 3.1 s of waiting on this screen.
        Assert.Contains("Home.OnHomeButton", g.Run("wait 1.1"));
        Assert.Contains("GiftCoins: +200\n", g.Run("click GetAward"));
        // The 200 gift coins are paid after the waits and a tap; both the coin label and the saved
        // JSON under CPKeyPlayer show 200.
        s = g.Run("wait 1.6", "tap 0 0", "wait 0.6");
        Assert.Contains("AwardCoinsAmount: +200\n", s);
        Assert.Contains("Coins: 200\n", s);
        Assert.Contains("\"coins\":200", ObscuredPrefs.GetString("CPKeyPlayer", ""));
        Assert.Contains("WatchAD.OnWatchADButton", s);
        var p = Game.player;
        g.Run("click WatchAD", "wait 1.2");
        // The ad adds at least 10 coins to the 200, or one power-up that brings the three kinds
        // from 3 to 4.
        Assert.True(p.coins >= 210 || p.itemDoubleAmount + p.itemBombAmount + p.itemClockAmount == 4);
        Assert.Contains("OpenURL: https://apps.example.com/more-game-1", g.Run("click MoreGames"));
        Assert.Contains("== PlayScene", g.Run("click Replay"));
        Assert.True(Game.audioManager.bgAudioSource.isPlaying);
    }

    [Fact]
    public void BuyPowerUpsDialogTotalsThePriceAndBuysWithCoinsOrOpensTheStore()
    {
        var g = HostedGame.Home();
        // With nothing picked, the dialog shows no buy button.
        Assert.DoesNotContain("BuyPowerUps.OnBuyButton", g.Run("click BuyPowerUps"));
        g.Run("click BombAdd", "click DoubleAdd");
        // Two bombs and one double cost 900; dropping the double leaves 400, so a bomb costs 200
        // and a double 500.
        string s = g.Run("click BombAdd");
        Assert.Contains("BombBuy: 2\n", s);
        Assert.Contains("TotalPrice: 900\n", s);
        Assert.Contains("TotalPrice: 400\n", g.Run("click DoubleSub"));
        // Buying at 0 coins opens the store; four ad items at 100 each pay the 400.
        Assert.Contains("CloseStore.Close", g.Run("click BuyPowerUps OnBuyButton"));
        for (int i = 0; i < 4; i++) g.Run("click StoreItemCell(Clone)", "wait 0.2");
        s = g.Run("click CloseStore", "click BuyPowerUps OnBuyButton");
        // The bought bombs join the one already held, making 3; the picks reset to 0 and the coins
        // are all spent.
        Assert.Contains("BombHave: x 3\n", s);
        Assert.Contains("BombBuy: 0\n", s);
        Assert.Contains("TotalPrice: 0\n", s);
        Assert.Equal(0, Game.player.coins);
    }

    [Fact]
    public void StoreListsGroupOnePaysAnAdItemAndAPaidItem()
    {
        var g = HostedGame.Home();
        string s = g.Run("click Store");
        // Splitting on the click handler's name and subtracting one counts the store cells, which
        // must be 4.
        Assert.Equal(4, s.Split("StoreItemCell(Clone).OnClick").Length - 1);
        Assert.Contains("Price: $9.99\n", s);
        Assert.DoesNotContain("$2.99", s);
        s = g.Run("click StoreItemCell(Clone)", "wait 0.2");
        Assert.Contains("AwardTips(Clone): +100\n", s);
        Assert.Equal(100, Game.player.coins);
        // With the ad set to be skipped, the same cell pays nothing and tells the player there was
        // no video ad.
        GoogleMobileAds.Api.RewardBasedVideoAd.SetSkippedForTests(true);
        Assert.Contains("Tips: No video ad", g.Run("click StoreItemCell(Clone)", "wait 0.2"));
        Assert.Equal(100, Game.player.coins);
        // With billing set to pay, the second cell, picked with :2, awards 1000 coins on top of
        // the 100.
        Billing.Store.SetPaidForTests(true);
        s = g.Run("click StoreItemCell(Clone):2 OnClick", "wait 0.2");
        Assert.Contains("AwardTips(Clone): +1000\n", s);
        Assert.Equal(1100, Game.player.coins);
    }

    [Fact]
    public void CoinsAndRankLabelsFollowThePlayer()
    {
        var g = HostedGame.Home();
        Assert.Contains("Coins: 0\n", g.All);
        // The ad item's 100 coins show on the home coin label at once.
        Assert.Contains("Coins: 100\n", g.Run("click Store", "click StoreItemCell(Clone)", "wait 0.2"));
        g.Run("click CloseStore");
        g.Play("Drop");
        g.Merge(n => n <= 10);
        g.Until("== GameOverScene");
        string s = g.Run("wait 0.1");
        // Social keeps scores for the local player only, so the one Drop score reported ranks 1,
        // while Pop, never played, still shows --.
        Assert.Contains("LeaderboardDrop: World rank: 1\n", s);
        Assert.Contains("LeaderboardPop: World rank: --\n", s);
        Assert.Contains("Coins: 100\n", s);
        s = g.Run("wait 3.5", "click Home", "wait 0.1");
        Assert.Contains("DropRank: World rank: 1\n", s);
        Assert.DoesNotContain("Exception", g.All);
    }

    [Fact]
    public void ProfileIsSavedAndLoadedOnTheNextStart()
    {
        var g = HostedGame.Home();
        g.Run("click Store", "click StoreItemCell(Clone)", "wait 0.2", "click CloseStore");
        g.Play("Drop");
        g.Run("click DoubleScore");
        g.Merge(n => n <= 10);
        g.Until("== GameOverScene");
        // DoubleScore was on for the single merge, so the best is twice the merged total.
        int best = 2 * g.Sum;
        Assert.Equal(best, Game.player.bestDropModel);

        var h = HostedGame.Home(g.Dir);
        var p = Game.player;
        // A fresh start over the same Dir must load the saved values: 100 coins, that best, no Pop
        // best, the spent double at 0, one bomb, one clock and one game.
        Assert.Equal(new[] { 100, best, 0, 0, 1, 1, 1 }, new[] { p.coins, p.bestDropModel, p.bestPopModel, p.itemDoubleAmount, p.itemBombAmount, p.itemClockAmount, p.gameTimes });
        // Having played once, Drop skips the tutorial, and the loaded best and spent double show
        // in play.
        string s = h.Run("click Drop", "wait 3");
        Assert.DoesNotContain("TutScene", s);
        Assert.Contains("Best: Best: " + best + "\n", s);
        Assert.Contains("DoubleScoreAmount: 0\n", s);
    }

    [Fact]
    public void SoundButtonMusicEffectsAndSavedSwitches()
    {
        var g = HostedGame.Home();
        var audio = BrideRia.Game.audioManager;
        Assert.True(Game.audioManager.bgAudioSource.isPlaying);
        // Each Sound click flips the icon and the listener volume between 0 and 1.
        Assert.Contains("Sound: <bt_sound_off>\n", g.Run("click Sound"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("Sound: <bt_sound_on>\n", g.Run("click Sound"));
        Assert.Equal(1, AudioListener.volume);
        g.Run("click Drop");
        Assert.True(Game.audioManager.audioSource.isPlaying);
        Assert.Equal("button", Game.audioManager.audioSource.clip.name);
        Assert.True(audio.efxSource.isPlaying);
        g.Run("click Finish", "wait 3");
        g.Merge(n => n <= 10);
        // Single throws unless exactly one MergeEffectSound object is live and active after the
        // merge.
        var effect = Engine.liveObjects.Single(o => o.name == "MergeEffectSound" && o.activeInHierarchy).GetComponent<AudioSource>();
        Assert.True(effect.isPlaying);

        // Turning effects off stops a sound already playing, and the pause click that follows
        // plays none.
        audio.SetEfxEnabled(false);
        Assert.False(effect.isPlaying);
        g.Run("wait 1", "click Pause");
        Assert.False(audio.efxSource.isPlaying);
        audio.SetMusicEnabled(false);
        Assert.False(audio.musicSource.isPlaying);

        // A new start over the same Dir finds both switches still off.
        HostedGame.Home(g.Dir);
        Assert.False(BrideRia.Game.audioManager.efxEnabled);
        Assert.False(BrideRia.Game.audioManager.musicEnabled);
    }

    [Fact]
    public void FeedbackIsPostedToTheAppCenterWithThanksAndTheDialogCloses()
    {
        var bodies = new List<string>();
        // Requests reaching the server that Serve starts are read back from bodies, each as path
        // followed by form body.
        using var http = HostedGame.Serve(200, bodies);
        var g = HostedGame.Home();
        Assert.Contains("Content: []", g.Run("click FeedbackButton"));
        g.Run("input Content hello", "input Contact me@example.com");
        // WWW sends in the background, so the thanks tip can come after the Send click's output
        // and Until waits for it.
        Assert.Contains("Tips: 感谢您的反馈", g.Run("click Send") + g.Until("Tips:", 5));
        Assert.DoesNotContain("Content:", g.Screen);
        Assert.DoesNotContain("Indicator", g.Screen);
        // The form is URL-encoded, so the @ in the contact arrives as %40.
        Assert.StartsWith("/feedback content=hello&contact=me%40example.com&bundleID=com.brideria.tiles", Assert.Single(bodies));
        Environment.SetEnvironmentVariable("APP_CENTER_URL", null);
    }

    [Fact]
    public void UsageCountsRunsAcrossStarts()
    {
        var g = new HostedGame();
        var first = UnityEngine.Object.FindObjectOfType<Usage>();
        Assert.True(first.isFirstRun);
        Assert.Equal(1, first.runTimeCount);
        // The second start sees the recorded run: the count goes to 2, the first run time is kept
        // and the last run time lies between it and now.
        var h = new HostedGame(null, g.Dir);
        var second = UnityEngine.Object.FindObjectOfType<Usage>();
        Assert.False(second.isFirstRun);
        Assert.Equal(2, second.runTimeCount);
        Assert.Equal(first.firstRunTime, second.firstRunTime);
        Assert.InRange(second.lastRunTime, first.firstRunTime, DateTime.UtcNow);
        Assert.Contains("Usage:firstTime:False", h.All);
    }

    [Fact]
    public void DevScenesLeaderboardComboTestTestSceneAndAnalyticsExample()
    {
        var g = new HostedGame("LeaderBoardScene");
        Assert.Contains("gui: [添加GameScore]  [Load]", g.Until("== LeaderBoardScene") + g.Screen);
        // Loading lists the posted 123 in the score text format: board, #1, the local user id, the
        // value.
        Assert.Contains("Post score 123 to LeaderboardDrop: True", g.Run("gui 添加GameScore"));
        Assert.Contains("LeaderboardDrop #1 local 123", g.Run("gui Load"));

        g = new HostedGame("ComboTest");
        // Each ShowCombo click raises the combo by one, and the label is gone 3.1 s later.
        Assert.Contains("Number: <combo_2>", g.Run("click ShowCombo"));
        Assert.Contains("Number: <combo_3>", g.Run("click ShowCombo"));
        Assert.DoesNotContain("Number:", g.Run("wait 3.1"));

        g = new HostedGame("TestScene");
        Assert.Contains("Tile: (Shake)", g.Run("click Test1"));
        Assert.Contains("Tile: (Normal)", g.Run("click Test2"));

        g = new HostedGame("Example");
        Assert.Contains("Umeng: StartWithAppKeyAndChannelId app key App Store", g.All + g.Screen);
        Assert.Contains("Umeng: StartLevel your level name", g.Run("gui StartLevel"));
        Assert.Contains("Umeng: FinishLevel your level name", g.Run("gui FinishLevel"));
    }

    [Fact]
    public void LibraryCallsParseTheStoreSizeTheCameraTimeStatesAndNumberTiles()
    {
        var rows = CSVParser.parseResource("Store");
        Assert.Equal(5, rows.Count);
        Assert.Equal("noads", ((System.Collections.Hashtable)rows[4])["valueType"]);
        var g = HostedGame.Home();
        g.Play("Drop");
        // 0.5 × 750 × 1920 / 1080 / 100 is about 6.667, matched to 3 decimals; the float literal
        // first keeps the division from truncating.
        Assert.Equal(0.5f * 750 * 1920 / 1080 / 100, UnityEngine.Object.FindObjectOfType<Camera>().orthographicSize, 3);
        // A state entered at the current time reports about 2 s of running time after a 2 s wait.
        var state = new FSMState("play") { enterTime = Time.time };
        g.Run("wait 2");
        Assert.Equal(2, state.runningTime, 1);
        // Each of the 8 tiles has its own ID.
        Assert.Equal(8, HostedGame.Tiles.Select(c => c.tile.ID).Distinct().Count());
        // newID starts at 1 for this type argument and counts up.
        Assert.Equal(1, IDManager<HostedGame>.newID());
        Assert.Equal(2, IDManager<HostedGame>.newID());
    }
}
