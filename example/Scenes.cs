/*
 * Builds every scene and prefab in code as trees of GameObjects with components and wired fields.
 * Register first registers each prefab builder and keeps the handle it returns, so later builders
 * can reference it. It then registers scene builders as lambdas that capture those handles. The
 * small helpers create named objects under a parent, labels, buttons, audio sources and blank
 * sprites. The prefab and scene builders compose these helpers and assign the results to the
 * scripts' public fields. Button handlers are attached with AddListener, so a click calls the
 * script method directly.
 */
using BrideRia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the editor's scene and prefab files would hold: just the objects and the fields that the
/// scripts look up or are wired to. Buttons call their handlers as the inspector wires them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Prefabs are registered in dependency order: AwardTips before StoreItemCell before
        // StoreDialog, because each builder captures the handle returned for the one before.
        var fly = Engine.RegisterPrefab("Prefabs/FlyScore", FlyScore);
        var combo = Engine.RegisterPrefab("Prefabs/Combo", Combo);
        // Both tile prefabs share one builder; the flag sets isDropMode.
        Engine.RegisterPrefab("Prefabs/DropTile", () => Tile("DropTile", true));
        Engine.RegisterPrefab("Prefabs/PopTile", () => Tile("PopTile", false));
        var awardTips = Engine.RegisterPrefab("Prefabs/AwardTips", AwardTips);
        var cell = Engine.RegisterPrefab("Prefabs/StoreItemCell", () => StoreItemCell(awardTips));
        var store = Engine.RegisterPrefab("Prefabs/StoreDialog", () => StoreDialog(cell));
        var buyPowerUps = Engine.RegisterPrefab("Prefabs/BuyPowerUpsDialog", BuyPowerUpsDialog);
        var buyItem = Engine.RegisterPrefab("Prefabs/BuyItemDialog", BuyItemDialog);
        var pause = Engine.RegisterPrefab("Prefabs/PauseDialog", () => PauseDialog(buyPowerUps));
        var feedback = Engine.RegisterPrefab("Prefabs/FeedbackDialog", FeedbackDialog);

        // Scene builders are lambdas, so the prefab handles are captured and passed in rather than
        // built again.
        Engine.RegisterScene("LoadingScene", () => Loading(store));
        Engine.RegisterScene("HomeScene", () => Home(buyPowerUps, feedback));
        Engine.RegisterScene("TutScene", Tut);
        Engine.RegisterScene("PlayScene", () => Play(pause, buyItem, combo, fly));
        Engine.RegisterScene("GameOverScene", GameOver);
        // LeaderBoard is added to the same object that carries LeaderBoardScene.
        Engine.RegisterScene("LeaderBoardScene", () => Add<LeaderBoard>(Add<LeaderBoardScene>(Obj("LeaderBoardScene")).gameObject));
        Engine.RegisterScene("ComboTest", () => ComboTest(combo, fly));
        Engine.RegisterScene("TestScene", TestScene);
        Engine.RegisterScene("Example", () => Add<Example>(Obj("Example")));
    }

    // ---- building blocks

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // Every object gets a RectTransform, even one outside a canvas.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform);
        // An inactive object and its children stay out of the host's screen and button list, which
        // both check activeInHierarchy.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Add<Text>(Obj(name, parent, active));
        label.text = text;
        return label;
    }

    /// <summary>A button with its click sound (EfxButton, which needs the Game object).</summary>
    static Button Button(string name, GameObject parent, params UnityAction[] onClick)
    {
        var button = DevButton(name, parent, onClick);
        // The click-sound component goes on the button's own object and loads Sounds/button.
        Add<EfxButton>(button.gameObject).audioClip = Resources.Load<AudioClip>("Sounds/button");
        return button;
    }

    /// <summary>A plain button, as the dev scenes have.</summary>
    static Button DevButton(string name, GameObject parent, params UnityAction[] onClick)
    {
        var go = Obj(name, parent);
        // The Image is added to the button's object, and builders such as BuyPowerUpsDialog fetch
        // it back as the button background.
        Add<Image>(go);
        var button = Add<Button>(go);
        // Listeners are added in the order given and run in that order.
        foreach (var call in onClick) button.onClick.AddListener(call);
        return button;
    }

    static AudioSource Audio(string name, GameObject parent, string clip = null, bool playOnAwake = false)
    {
        var source = Add<AudioSource>(Obj(name, parent));
        // A null clip name leaves the source without a clip; otherwise the clip is loaded from
        // Sounds/.
        source.clip = clip == null ? null : Resources.Load<AudioClip>("Sounds/" + clip);
        source.playOnAwake = playOnAwake;
        return source;
    }

    /// <summary>Blank placeholder art.</summary>
    static Sprite Art(string name)
    {
        // A blank 4x4 texture with its pivot at the centre; the name is set on the texture.
        return Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
    }

    static GameObject Canvas()
    {
        var canvas = Obj("Canvas");
        Add<Canvas>(canvas);
        return canvas;
    }

    // ---- prefabs

    static GameObject FlyScore()
    {
        var go = Obj("FlyScore");
        // ScoreFlyer's text is a TextMesh on the same object, which the host prints as "name:
        // text".
        Add<ScoreFlyer>(go).text = Add<TextMesh>(go);
        return go;
    }

    static GameObject Combo()
    {
        var go = Obj("Combo");
        var combo = Add<Combo>(go);
        combo.numberSprites = new Sprite[9];
        // Nine sprites named combo_2 to combo_10: index 0 gets combo_2 and index 8 gets combo_10.
        for (int i = 0; i < combo.numberSprites.Length; i++) combo.numberSprites[i] = Art("combo_" + (i + 2));
        combo.numberRender = Add<SpriteRenderer>(Obj("Number", go));
        combo.animator = Add<Animator>(go);
        // The particle child starts inactive.
        combo.particle = Obj("Particle", go, false);
        return go;
    }

    static GameObject Tile(string name, bool drop)
    {
        var go = Obj(name);
        var tile = Add<MTTile>(go);
        // True for DropTile, false for PopTile.
        tile.isDropMode = drop;
        tile.sprBG = Add<SpriteRenderer>(Obj("BG", go));
        tile.animator = Add<Animator>(go);
        // The light child starts inactive and carries the light renderer; the three light sprites
        // are set on the tile beside it.
        tile.goLight = Obj("Light", go, false);
        tile.sprRenderLight = Add<SpriteRenderer>(tile.goLight);
        tile.sprLightNormal = Art("light_normal");
        tile.sprLightSelected = Art("light_selected");
        tile.sprLightStone = Art("light_stone");
        return go;
    }

    static GameObject AwardTips()
    {
        var go = Obj("AwardTips");
        var tips = Add<MTAwardTips>(go);
        tips.text = Add<Text>(go);
        Add<Animator>(go);
        return go;
    }

    static GameObject StoreItemCell(GameObject awardTips)
    {
        var go = Obj("StoreItemCell");
        var cell = Add<MTStoreItemCell>(go);
        cell.imgBtnBG = Add<Image>(go);
        // The cell's own Button calls cell.OnClick and gets no EfxButton, so the host lists it as
        // StoreItemCell.OnClick.
        Add<Button>(go).onClick.AddListener(cell.OnClick);
        cell.textAmount = Label("Amount", go);
        cell.textPrice = Label("Price", go);
        cell.imgWatchAD = Add<Image>(Obj("WatchAD", go));
        cell.spriteADBG = Art("store_ad_bg");
        // Each cell keeps the AwardTips prefab handle passed in from Register.
        cell.awardTipsPrefab = awardTips;
        return go;
    }

    static GameObject StoreDialog(GameObject cell)
    {
        var go = Obj("StoreDialog");
        var dialog = Add<Dialog>(go);
        // Dialog and MTGetCoinsDialog share one object, and CloseStore calls Dialog.Close, which
        // destroys that object.
        var coins = Add<MTGetCoinsDialog>(go);
        // The cast holds because Obj always adds a RectTransform.
        coins.content = (RectTransform)Obj("Content", go).transform;
        coins.itemCellPrefab = cell;
        Add<MTCoinsText>(go).coinsText = Label("Coins", go);
        Button("CloseStore", go, dialog.Close);
        return go;
    }

    static MTPowerUpBuyer Buyer(string name, GameObject parent, MTPowerUp.Type type)
    {
        var go = Obj(name, parent);
        var buyer = Add<MTPowerUpBuyer>(go);
        buyer.type = type;
        // Child names are prefixed with the buyer's name, e.g. DoublePrice, DoubleHave, DoubleBuy,
        // DoubleSub and DoubleAdd, so the three buyers in one dialog stay distinct for click
        // commands and screen output.
        buyer.textPrice = Label(name + "Price", go);
        buyer.textCurAmount = Label(name + "Have", go);
        buyer.textBuyAmount = Label(name + "Buy", go);
        Button(name + "Sub", go, buyer.OnSubButton);
        Button(name + "Add", go, buyer.OnAddButton);
        return buyer;
    }

    static GameObject BuyPowerUpsDialog()
    {
        var go = Obj("BuyPowerUpsDialog");
        var dialog = Add<MTBuyPowerUpsDialog>(go);
        dialog.puDouble = Buyer("Double", go, MTPowerUp.Type.DoubleScore);
        dialog.puBomb = Buyer("Bomb", go, MTPowerUp.Type.Bomb);
        // The Freeze buyer handles the PauseTime type.
        dialog.puFreeze = Buyer("Freeze", go, MTPowerUp.Type.PauseTime);
        dialog.textPrice = Label("TotalPrice", go);
        dialog.btnBuy = Button("BuyPowerUps", go, dialog.OnBuyButton);
        // imgBtnBG is the Image that DevButton put on the buy button, so imgBtnBG and btnBuy refer
        // to the same object.
        dialog.imgBtnBG = dialog.btnBuy.GetComponent<Image>();
        dialog.sprBtnGreen = Art("bt_green");
        dialog.sprBtnRed = Art("bt_red");
        Button("GetCoins", go, dialog.OnGetCoinsButton);
        Button("CloseBuy", go, dialog.Close);
        return go;
    }

    static GameObject BuyItemDialog()
    {
        var go = Obj("BuyItemDialog");
        var item = Add<MTGetItemDialog>(go);
        // A plain Dialog sits on the same object and is reached through dlg.
        item.dlg = Add<Dialog>(go);
        item.imgIcon = Add<Image>(Obj("Icon", go));
        item.textAmount = Label("ItemAmount", go);
        item.textPrice = Label("ItemPrice", go);
        item.textDesc = Label("ItemDesc", go);
        // The buy button's own Image becomes imgBtnBG.
        item.imgBtnBG = Button("BuyItem", go, item.OnBuyButton).GetComponent<Image>();
        item.btnBGNoMoney = Art("bt_no_money");
        Button("ExitItem", go, item.OnExitButton);
        return go;
    }

    static GameObject PauseDialog(GameObject buyPowerUps)
    {
        var go = Obj("PauseDialog");
        var pause = Add<MTPauseDialog>(go);
        Label("Paused", go, "Paused");
        Button("Continue", go, pause.OnContinueButton);
        Button("Home", go, pause.OnHomeButton);
        Button("Replay", go, pause.OnReplayButton);
        Button("BuyPowerUps", go, pause.OnBuyPowerUpButton);
        pause.goADButton = Button("WatchAD", go, pause.OnWatchADButton).gameObject;
        // The watch-ad button starts hidden, so it is absent from the host's buttons line until
        // something activates it.
        pause.goADButton.SetActive(false);
        pause.buyPuPrefab = buyPowerUps;
        // AwardTips is built directly and parented under the dialog, not taken from the registered
        // prefab, and it starts inactive.
        var tips = AwardTips();
        tips.transform.SetParent(go.transform);
        tips.SetActive(false);
        pause.awardTips = tips.GetComponent<MTAwardTips>();
        // The award group starts inactive, so its image and amount label stay off the printed
        // screen until it is activated.
        pause.goAward = Obj("Award", go, false);
        pause.imgAward = Add<Image>(pause.goAward);
        pause.textAward = Label("AwardAmount", pause.goAward);
        pause.sprCoins = Art("award_coins");
        pause.sprDouble = Art("award_double");
        pause.sprBomb = Art("award_bomb");
        pause.sprFreeze = Art("award_freeze");
        return go;
    }

    static GameObject FeedbackDialog()
    {
        var go = Obj("FeedbackDialog");
        var dialog = Add<FeedbackDialog>(go);
        // The input fields are named Content and Contact, the names the host's input command looks
        // up.
        dialog.fbContent = Add<InputField>(Obj("Content", go));
        dialog.contactInfo = Add<InputField>(Obj("Contact", go));
        Button("Send", go, dialog.OnButtonConfirm);
        Button("CloseFeedback", go, dialog.Close);
        return go;
    }

    // ---- scenes

    static void Loading(GameObject store)
    {
        // Game is made with new GameObject rather than Obj, so it has no RectTransform and no
        // parent.
        var go = new GameObject("Game");
        // The music source plays on awake and loops, and both audio managers are given it as their
        // music source.
        var music = Audio("Music", go, null, true);
        music.loop = true;
        Add<Game>(go);
        Add<MTPlayer>(go);
        var audio = Add<MTAudioManager>(go);
        audio.bgAudioSource = music;
        audio.audioSource = Audio("Sound", go);
        var efx = Add<BrideRia.AudioManager>(go);
        efx.musicSource = music;
        efx.efxSource = Audio("Efx", go);
        Add<StoreManager>(go).storeDlgPrefab = store;
        Add<ADManager>(go);
        Add<GCManager>(go);
        Add<PromoteManager>(go).gameURLs = new[] { "https://apps.example.com/more-game-1", "https://apps.example.com/more-game-2" };
        Add<Usage>(go);
        // The loading scene's own object is separate from Game.
        Add<LoadingScene>(new GameObject("LoadingScene"));
    }

    static void Home(GameObject buyPowerUps, GameObject feedback)
    {
        var canvas = Canvas();
        var home = Add<HomeScene>(Obj("HomeScene"));
        home.canvas = canvas;
        home.buyPuPrefab = buyPowerUps;
        home.textDropRank = Label("DropRank", canvas);
        home.textPopRank = Label("PopRank", canvas);
        Add<MTCoinsText>(canvas).coinsText = Label("Coins", canvas);
        // Drop gets a second listener after the home handler, so a click runs OnDropModelButton
        // and then PlayAudio.
        var drop = Button("Drop", canvas, home.OnDropModelButton);
        drop.onClick.AddListener(Add<MTAudioPlay>(drop.gameObject).PlayAudio);
        Button("Pop", canvas, home.OnPopModelButton);
        Button("Tutorial", canvas, home.OnTutButton);
        Button("Store", canvas, home.OnStoreButton);
        Button("Rank", canvas, home.OnRankButton);
        Button("MoreGames", canvas, home.OnMoreGameButon);
        Button("BuyPowerUps", canvas, home.OnBuyPowerUpsButton);
        Button("Share", canvas, home.OnShareButton);
        Button("SoundSettings", canvas, home.OnSoundButton);
        // Sound starts with no handler; MTSoundButton.OnClick is added once that component exists,
        // and the button's Image becomes its background.
        var sound = Button("Sound", canvas);
        var soundButton = Add<MTSoundButton>(sound.gameObject);
        soundButton.imgBtnBG = sound.GetComponent<Image>();
        soundButton.sprSoundOn = Art("bt_sound_on");
        soundButton.sprSoundOff = Art("bt_sound_off");
        sound.onClick.AddListener(soundButton.OnClick);
        // The feedback manager sits on its own child of the canvas and holds the FeedbackDialog
        // prefab; FeedbackButton calls its showFeedbackDialog.
        var manager = Add<FeedbackManager>(Obj("Feedback", canvas));
        manager.dialogPrefab = feedback;
        Button("FeedbackButton", canvas, manager.showFeedbackDialog);
    }

    static void Tut()
    {
        var canvas = Canvas();
        var tut = Add<TutScene>(Obj("TutScene"));
        Label("TutText", canvas, "Tap two numbers: a sum of 10 clears them, less merges them, more makes a stone.");
        Button("Finish", canvas, tut.OnFinishButton);
    }

    static void PowerUp(string name, GameObject parent, MTPowerUp.Type type, GameObject buyItem)
    {
        var button = Button(name, parent);
        var powerUp = Add<MTPowerUp>(button.gameObject);
        powerUp.type = type;
        powerUp.buyItemPrefab = buyItem;
        powerUp.textAmount = Label(name + "Amount", button.gameObject);
        powerUp.imgUsingStatus = Add<Image>(Obj(name + "Using", button.gameObject));
        // The in-use marker starts disabled, and the host prints an Image only when it is enabled.
        powerUp.imgUsingStatus.enabled = false;
        // The handler is added after the component exists; the amount label and marker are
        // children of the button.
        button.onClick.AddListener(powerUp.OnClick);
    }

    static GameObject Effect(string name, GameObject parent)
    {
        // Effect objects start inactive, with autoPlay set and a source holding the merged clip.
        var go = Obj(name, parent, false);
        var controller = Add<EfxController>(go);
        controller.audioSource = Audio(name + "Sound", go, "merged");
        controller.autoPlay = true;
        return go;
    }

    static void Play(GameObject pause, GameObject buyItem, GameObject combo, GameObject fly)
    {
        var camera = Obj("Main Camera");
        Add<Camera>(camera);
        Add<CameraSizeAdjuster>(camera);
        var playCamera = Add<MTPlayCamera>(camera);
        playCamera.animator = Add<Animator>(camera);

        var boardObject = Obj("Board");
        var background = Add<NineSlice>(Obj("Background", boardObject));
        // Four board sounds, two with the merged clip and two with the button clip, are named
        // children of the board and are not assigned to any field here.
        Audio("AudioMerge", boardObject, "merged");
        Audio("AudioStone", boardObject, "merged");
        Audio("AudioTile", boardObject, "button");
        Audio("AudioStoneClick", boardObject, "button");
        var board = Add<MTBoard>(boardObject);
        board.bgNineSlice = background;
        board.flyScorePrefab = fly;
        board.goMergeEffect = Effect("MergeEffect", boardObject);
        board.goExplodeEffect = Effect("ExplodeEffect", boardObject);
        board.playCamera = playCamera;

        var canvas = Canvas();
        var play = Add<PlayScene>(Obj("PlayScene"));
        play.board = board;
        play.canvas = canvas.GetComponent<Canvas>();
        play.textScore = Label("Score", canvas);
        play.textBestScore = Label("Best", canvas);
        play.pausePrefab = pause;
        // The normal and the ad pause prefab are the same PauseDialog.
        play.pauseADPrefab = pause;
        play.comboPrefab = combo;
        play.flyScorePrefab = fly;
        // ReadyGo starts inactive and also holds the EfxController, with its own AudioSource using
        // Sounds/button.
        var readyGo = Label("ReadyGo", canvas, "Ready... Go!", false).gameObject;
        var readyEfx = Add<EfxController>(readyGo);
        readyEfx.audioSource = Add<AudioSource>(readyGo);
        readyEfx.audioSource.clip = Resources.Load<AudioClip>("Sounds/button");
        play.goMarkReadyGo = readyGo;
        Add<MTCoinsText>(canvas).coinsText = Label("Coins", canvas);
        PowerUp("DoubleScore", canvas, MTPowerUp.Type.DoubleScore, buyItem);
        PowerUp("Bomb", canvas, MTPowerUp.Type.Bomb, buyItem);
        PowerUp("PauseTime", canvas, MTPowerUp.Type.PauseTime, buyItem);
        Button("Pause", canvas, play.OnPauseButton);
        Button("RemoveDeadTiles", canvas, play.OnRemoveDeadTilesButton);
    }

    static NumberRolling Rolling(string name, GameObject parent, string format = "{0}")
    {
        // A label that starts as 0 with NumberRolling on the same object; format defaults to {0}.
        var rolling = Add<NumberRolling>(Label(name, parent, "0").gameObject);
        rolling.format = format;
        return rolling;
    }

    static void GameOver()
    {
        var canvas = Canvas();
        var over = Add<GameOverScene>(Obj("GameOverScene"));
        // testParameters gets a fresh Parameters object.
        over.testParameters = new GameOverScene.Parameters();
        over.textScore = Rolling("Score", canvas).GetComponent<Text>();
        // The score label also carries an AudioSource that does not play on awake.
        Add<AudioSource>(over.textScore.gameObject).playOnAwake = false;
        over.textBest = Rolling("Best", canvas).GetComponent<Text>();
        // The new-best mark, coin award group, power-up award, both gift panels and the Buttons
        // area all start inactive, so their labels and buttons stay hidden until the scene turns
        // them on.
        over.GoBestScoreMark = Label("NewBest", canvas, "New best!", false).gameObject;
        over.textEarnCoins = Label("EarnCoins", canvas);
        over.goAwardCoins = Obj("AwardCoins", canvas, false);
        Rolling("AwardCoinsAmount", over.goAwardCoins, "+{0}");
        over.goAwardPowerUp = Label("AwardPowerUp", canvas, "", false).gameObject;
        over.imgPuIcon = Add<Image>(Obj("PowerUpIcon", over.goAwardPowerUp));
        over.sprDoubleScore = Art("bt_item_double");
        over.sprBomb = Art("bt_item_bomb");
        over.sprFreezeTime = Art("bt_item_clock");
        over.panelGift = Obj("Gift", canvas, false);
        Button("GetAward", over.panelGift, over.OnGetAwardButton);
        over.panelBigGift = Obj("BigGift", canvas, false);
        over.textGiftCoins = Label("GiftCoins", over.panelBigGift);
        over.goADButton = Button("WatchAD", canvas, over.OnWatchADButton).gameObject;
        over.goADButton.SetActive(false);
        // Home, Replay and MoreGames sit inside Buttons, which starts hidden, so click finds them
        // only once it is active.
        over.goButtonArea = Obj("Buttons", canvas, false);
        Button("Home", over.goButtonArea, over.OnHomeButton);
        Button("Replay", over.goButtonArea, over.OnReplayButton);
        Button("MoreGames", over.goButtonArea, over.OnMoreGameButton);
        // One rank label per board, each named after its BoardID, with the Text on the same
        // object.
        foreach (var board in new[] { MTRankText.BoardID.LeaderboardDrop, MTRankText.BoardID.LeaderboardPop })
        {
            var rank = Add<MTRankText>(Obj(board.ToString(), canvas));
            rank.boardID = board;
            rank.textRank = Add<Text>(rank.gameObject);
        }
        Add<MTCoinsText>(canvas).coinsText = Label("Coins", canvas);
    }

    static void ComboTest(GameObject combo, GameObject fly)
    {
        var test = Add<ComboTest>(Obj("ComboTest"));
        test.goCombo = combo;
        test.flyScore = fly;
        // Dev scenes use DevButton, so their buttons have no click sound.
        DevButton("ShowCombo", Canvas(), test.OnButton);
    }

    static void TestScene()
    {
        var test = Add<TestScene>(Obj("TestScene"));
        // The test tile is built directly in drop mode rather than taken from a registered prefab.
        test.tile = Tile("Tile", true).GetComponent<MTTile>();
        var canvas = Canvas();
        DevButton("Test1", canvas, test.OnTest1Button);
        DevButton("Test2", canvas, test.OnTest2Button);
    }
}
