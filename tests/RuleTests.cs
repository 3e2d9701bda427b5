/*
 * Tests the game's rules in two ways: some call game classes directly, and others start the game
 * through HostedGame and drive it with text commands such as click, tap, input and wait, then
 * check the screen text or the logged output. The game keeps static state (Game.model,
 * Game.player, ObscuredPrefs and the APP_CENTER_URL variable), so a test sets what it needs before
 * starting the game, and test parallelization is turned off for the assembly. HostedGame.Home()
 * must run before a test reads Game.player or the board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BrideRia;
using Xunit;

/// <summary>The rules, branches and error paths the game rests on.</summary>
public class RuleTests
{
    [Fact]
    public void StatisticScoresClearsComboBonusDoubleScoreAndOversum()
    {
        // The model is static, so it is set before the statistic is built because it would
        // otherwise keep whatever value an earlier test left.
        Game.model = Game.Model.Drop;
        var stat = new MTStatistic(new MTPlayConfig(), 50);
        var events = new List<(int, int)>();
        stat.EventStatisticChanged += (add, combo) => events.Add((add, combo));
        // Sums of exactly 10 score the sum and raise the combo: 4+6 reports combo 0, and 3+7
        // returns 15 with combo 1.
        Assert.Equal(10, stat.MergeTile(4, 6));
        Assert.Equal(15, stat.MergeTile(3, 7));
        Assert.Equal(40, stat.MergeTile(5, 5, true));
        // 3+5 sums to 8, which scores 8 but reports combo -1 and breaks the run, so the next
        // 10-sum (1+9) starts again at combo 0.
        Assert.Equal(8, stat.MergeTile(3, 5));
        Assert.Equal(10, stat.MergeTile(1, 9));
        // 6+7 with the third argument true goes past 10 and scores nothing.
        Assert.Equal(0, stat.MergeTile(6, 7, true));
        // 83 is 10+15+40+8+10, cleanTimes 4 counts the four 10-sums, and bestScore follows score
        // on a fresh statistic.
        Assert.Equal((0, 3, 4, 83, 83, 8), (stat.combo, stat.maxCombo, stat.cleanTimes, stat.score, stat.bestScore, stat.earnCoins));
        Assert.Equal(new[] { (10, 0), (15, 1), (40, 2), (8, -1), (10, 0), (0, -1) }, events);
    }

    [Fact]
    public void BoardDropsColumnsMakesStonesSkipsFullColumnsAndEndsWhenAColumnIsFull()
    {
        var g = HostedGame.Home();
        g.Play("Drop");
        // Every tile must sit on row 0 or on an occupied cell, which means no tile is left
        // floating after a drop.
        Action settled = () => Assert.All(HostedGame.Tiles, c => Assert.True(c.coord.row == 0 || HostedGame.Board.GetCell(new Coord((short)(c.coord.row - 1), c.coord.col)).tile != null));
        settled();
        // A sum over 10 leaves a single stone that carries the sum, so the tile count falls by
        // exactly one.
        g.Merge(n => n > 10);
        g.Run("wait 0.3");
        settled();
        Assert.Equal(g.Before - 1, HostedGame.Tiles.Count);
        var stone = HostedGame.Tiles.Single(c => c.tile.number > 10);
        Assert.Equal(g.Sum, stone.tile.number);
        var tile = HostedGame.Tiles.First(c => c.tile.number < 10);
        // Tapping the stone against a tile twice must change neither the tile count nor the
        // stone's number, because stones do not merge.
        g.Run(HostedGame.Tap(stone), HostedGame.Tap(tile), HostedGame.Tap(stone), HostedGame.Tap(tile));
        Assert.Equal(g.Before - 1, HostedGame.Tiles.Count);
        Assert.Equal(g.Sum, stone.tile.number);

        // This gives 180 waits of 0.5 s, about 90 s of play, for some column to reach 7 tiles.
        for (int i = 0; i < 180 && HostedGame.Board != null; i++)
        {
            var full = HostedGame.Tiles.GroupBy(c => c.coord.col).Where(c => c.Count() == 7).Select(c => c.Key).ToList();
            if (full.Count > 0)
            {
                var cells = HostedGame.Board.GetBottomEmptyCells();
                // The board has 5 columns, so with one full column 4 bottom empty cells remain,
                // and none of them may lie in a full column.
                Assert.Equal(5 - full.Count, cells.Count);
                Assert.All(cells, c => Assert.DoesNotContain(c.coord.col, full));
                Assert.All(cells, c => Assert.Null(c.tile));
                // 5 columns of 7 rows make 35 cells, so the game must end while the board still
                // has space.
                Assert.True(HostedGame.Tiles.Count < 35);
                Assert.Contains("== GameOverScene", g.Until("== GameOverScene", 5));
                return;
            }
            g.Run("wait 0.5");
        }
        Assert.Fail("no column filled up");
    }

    [Fact]
    public void CsvParserKeepsQuotedCommasSplitsAnyLineBreakAndShortRows()
    {
        // Rows are split on \r\n, \n\r, \r\r and \n alike, and the first row gives the keys.
        var rows = CSVParser.parseString("key,text,n\r\na,\"x, y\",1\n\rb,\"q\"\r\rc,z,3,extra\n");
        Assert.Equal(3, rows.Count);
        var a = (Hashtable)rows[0];
        Assert.Equal("x, y", a["text"]);
        Assert.Equal("1", a["n"]);
        var b = (Hashtable)rows[1];
        Assert.Equal("q", b["text"]);
        // Row b has only two fields, so it gets no key for n instead of an empty value.
        Assert.False(b.ContainsKey("n"));
        // Row c has a fourth field, which is dropped because the header names only three keys.
        Assert.Equal(3, ((Hashtable)rows[2]).Count);
        Assert.Empty(CSVParser.parseString("key,text"));
    }

    [Fact]
    public void NumberRollingClimbsToItsEndNumberAndStopsThere()
    {
        // Starting straight at GameOverScene rolls the score up to 2000.
        var g = new HostedGame("GameOverScene");
        g.Until("== GameOverScene");
        var shown = new List<int>();
        // 75 samples at 0.034 s cover about 2.5 s, enough for the roll to finish.
        for (int i = 0; i < 75; i++)
            shown.Add(int.Parse(Regex.Match(g.Run("wait 0.034"), @"^Score: (\d+)", RegexOptions.Multiline).Groups[1].Value));
        Assert.Equal(2000, shown.Last());
        var climb = shown.TakeWhile(n => n < 2000).ToList();
        Assert.Equal(climb.OrderBy(n => n), climb);
        // At least one value between 0 and 2000 must appear, which shows the number rolled instead
        // of jumping.
        Assert.Contains(shown, n => n > 0 && n < 2000);
    }

    [Fact]
    public void GameOverSplitsTheRollAtTheOldBestWhenANewBestIsScored()
    {
        var g = HostedGame.Home();
        g.Play("Drop");
        // A single merge below 10 scores its sum, so first equals g.Sum and becomes the stored
        // best after game over.
        g.Merge(n => n < 10);
        int first = g.Sum;
        g.Until("== GameOverScene");
        g.Run("wait 3.5", "click Replay", "wait 3");
        while (HostedGame.Board.gameStat.score <= first) g.Merge(n => n <= 10);
        int second = HostedGame.Board.gameStat.score;
        string s = g.Until("== GameOverScene") + g.Run("wait 3");
        Assert.Contains("Run from 0 to " + first + " in", s);
        // Beating the old best splits the roll into two runs, from 0 to the old best and from the
        // old best to the new score.
        Assert.Contains("Run from " + first + " to " + second + " in", s);
        s = g.Screen;
        Assert.Contains("Score: " + second + "\n", s);
        Assert.Contains("Best: " + second + "\n", s);
        Assert.Contains("NewBest: New best!", s);
        Assert.Equal(second, Game.player.bestDropModel);
    }

    [Fact]
    public void PlayerRefusesPurchasesShortOfCoinsAndCreditsOnlyCoinItems()
    {
        var g = HostedGame.Home();
        var p = Game.player;
        p.BuyPowerUp(MTPowerUp.Type.Bomb, 1);
        Assert.Contains("Coins not enough", g.Screen);
        // A fresh player has 0 coins and 1 bomb, and the refused purchase must leave both
        // unchanged.
        Assert.Equal((0, 1), (p.coins, p.itemBombAmount));
        p.BuyStoreItem(Game.storeManager.GetItemsByGroup(2)[0]);
        // Item 0 of group 2 credits no coins, while item 1 of group 1 credits 1000.
        Assert.Equal(0, p.coins);
        p.BuyStoreItem(Game.storeManager.GetItemsByGroup(1)[1]);
        Assert.Equal(1000, p.coins);
        // The coin balance is saved as JSON under this key as soon as it is credited.
        Assert.Contains("\"coins\":1000", ObscuredPrefs.GetString("CPKeyPlayer", ""));
        p.BuyPowerUp(MTPowerUp.Type.Bomb, 6);
        // Six bombs cost more than 1000 coins and are refused, while five take all 1000, which
        // makes 200 coins each.
        Assert.Equal((1000, 1), (p.coins, p.itemBombAmount));
        p.BuyPowerUp(MTPowerUp.Type.Bomb, 5);
        Assert.Equal((0, 6), (p.coins, p.itemBombAmount));
    }

    [Fact]
    public void ConfigFallsBackToTheCachedCopyOrToNone()
    {
        var g = HostedGame.Home();
        Assert.Contains("UMeng:YOUR_UMENG_APP_KEY", g.All);
        ObscuredPrefs.SetString("Key_LocalConfig", "{\"admobBanner\":\"banner-1\",\"admobVideo\":\"video-1\",\"UMengKey\":\"umeng-1\",\"AppleID\":\"apple-1\"}");
        // The restart reuses the same folder, so the cached config stored in ObscuredPrefs is read
        // on start.
        var h = HostedGame.Home(g.Dir);
        Assert.Contains("banner:banner-1\n", h.All);
        Assert.Contains("Video:video-1\n", h.All);
        Assert.Contains("AppleID:apple-1\n", h.All);
        Assert.Contains("Umeng: StartWithAppKeyAndChannelId umeng-1 android", h.All);
        Assert.Equal("banner-1", Game.adManager.bannerUnitId_iOS);
        ObscuredPrefs.SetString("Key_LocalConfig", "not json");
        // A cached value that is not JSON falls back to the placeholder key, with no exception and
        // still reaching HomeScene.
        h = HostedGame.Home(g.Dir);
        Assert.Contains("Umeng: StartWithAppKeyAndChannelId YOUR_UMENG_APP_KEY android", h.All);
        Assert.Contains("== HomeScene", h.All);
        Assert.DoesNotContain("Exception", g.All + h.All);
    }

    [Fact]
    public void FeedbackSendsNothingWhenEmptyAndShowsANetworkErrorOnFailure()
    {
        var bodies = new List<string>();
        // The listener is started before Home() because the game takes the app center URL from the
        // environment variable that Serve sets.
        using var http = HostedGame.Serve(500, bodies);
        var g = HostedGame.Home();
        g.Run("click FeedbackButton");
        string s = g.Run("click Send", "wait 1");
        // Sending empty content makes no request and shows no tip.
        Assert.Contains("Content: []", s);
        Assert.DoesNotContain("Tips", s);
        Assert.Empty(bodies);
        g.Run("input Content broken");
        Assert.Contains("Tips: 网络错误，请稍后再试", g.Run("click Send") + g.Until("Tips:", 5));
        Assert.Single(bodies);
        Assert.Contains("Content: [broken]", g.Screen);
        Assert.DoesNotContain("Indicator", g.Screen);
        // The variable is cleared so that later games do not post to this listener once it is
        // disposed.
        Environment.SetEnvironmentVariable("APP_CENTER_URL", null);
    }

    [Fact]
    public void UnpaidStorePurchaseShowsPurchaseFailed()
    {
        var g = HostedGame.Home();
        // Item 2 is left unpaid, so the purchase fails, no coins are credited and the indicator is
        // hidden.
        string s = g.Run("click Store", "click StoreItemCell(Clone):2 OnClick", "wait 0.2");
        Assert.Contains("unpaid", s);
        Assert.Contains("Alert: Purchase failed\n", g.Screen);
        Assert.DoesNotContain("Indicator", g.Screen);
        Assert.Equal(0, Game.player.coins);
        Assert.DoesNotContain("Alert", g.Run("click Alert"));
    }

    [Fact]
    public void PowerUpBuyerStaysWithinZeroToHundred()
    {
        var g = HostedGame.Home();
        g.Run("click BuyPowerUps");
        // Subtracting at 0 keeps the count at 0.
        Assert.Contains("FreezeBuy: 0\n", g.Run("click FreezeSub"));
        for (int i = 0; i < 100; i++) g.Run("click FreezeAdd");
        // The 101st add is capped at 100, and 30000 for 100 freezes works out to 300 each.
        string s = g.Run("click FreezeAdd");
        Assert.Contains("FreezeBuy: 100\n", s);
        Assert.Contains("TotalPrice: 30000\n", s);
    }
}
