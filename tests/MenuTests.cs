/*
 * Tests the menu scene and the menu side of gameplay. The areas covered are panel swaps from
 * MainMenu button and animation events, the sound setting kept across scenes, store links per
 * market, the exit dialog with Escape, and the rating bonus, which needs an answered HTTP request
 * through a loopback proxy. Also covered are saved progress, the mission list and Facebook
 * sharing. Each test starts a scene with Play.Start, then drives it with Play.Run commands or
 * direct Engine calls. It then checks shown objects, animator flags, PlayerPrefs and the lines
 * collected in Play.Log.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GlobalConstant;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuButtonsSwapThePanels()
    {
        Play.Start("Menu");
        // Each button shows one panel and hides the one it came from; btnGoToMainMenu must also
        // hide both the settings and weapon menus.
        Play.Run("click MainMenu ButtonClicked btnPlay");
        Play.Shown("WeponMenu !firstMenu !settingsMenu");
        Play.Run("click MainMenu ButtonClicked btnSettings");
        Play.Shown("settingsMenu !WeponMenu");
        Play.Run("click MainMenu ButtonClicked Cridet");
        Play.Shown("cridetMenu !settingsMenu");
        Play.Run("click MainMenu ButtonClicked BackSetting");
        Play.Shown("settingsMenu !cridetMenu");
        Play.Run("click MainMenu ButtonClicked btnGoToMainMenu");
        Play.Shown("firstMenu !settingsMenu !WeponMenu");
        Play.Run("click MainMenu ButtonClicked BtnHelp");
        Play.Shown("helpPanel !firstMenu");
        Play.Run("click MainMenu ButtonClicked BtnHelpBack");
        Play.Shown("firstMenu !helpPanel");
    }

    [Fact]
    public void UpgradeAndAnimationEventsSetTheAnimatorsAndBackButtons()
    {
        Play.Start("Menu");
        Play.Run("click MainMenu ButtonClicked btnUpgrade");
        // Opening the upgrade screen sets two animator flags, and btnUpgradetoBack clears both.
        Assert.True(Play.Get<Animator>("upgradePannel").Bools["isOpen"]);
        Assert.True(Play.Get<Animator>("bottompannel").Bools["upgradeOn"]);
        // Animation events swap the back buttons: showing the gun price panel brings up
        // upGradeBackBtn, and hiding it brings back backbtn.
        Play.Run("click MainMenu AnimEvent animGunpricePannel");
        Play.Shown("upGradeBackBtn !backbtn");
        Play.Run("click MainMenu AnimEvent animGunpricePannelhide");
        Play.Shown("backbtn !upGradeBackBtn");
        Play.Run("click MainMenu ButtonClicked btnUpgradetoBack");
        Assert.False(Play.Get<Animator>("upgradePannel").Bools["isOpen"]);
        Assert.False(Play.Get<Animator>("bottompannel").Bools["upgradeOn"]);
        Play.Run("click MainMenu AnimEvent Upgardebtn");
        Assert.True(Play.Get<Animator>("GunSelection").Bools["upgarde"]);
        Play.Run("click MainMenu AnimEvent StopUpgardeanim", "click MainMenu AnimEvent StopSelectedGunAnim");
        Assert.False(Play.Get<Animator>("GunSelection").Bools["upgarde"]);
        Assert.False(Play.Get<Animator>("GunSelection").Bools["SlectedGun"]);
    }

    [Fact]
    public void SoundOffIsRememberedByTheMenuAndTheLevel()
    {
        Play.Start("Menu");
        // Sound off sets the listener volume to 0, and a fresh start of either the menu or the
        // level must restore 0 even after the volume is forced back to 1.
        Play.Run("click MainMenu ButtonClicked btnSoundOf");
        Assert.Equal(0, AudioListener.volume);
        AudioListener.volume = 1;
        Engine.Start("Menu");
        Assert.Equal(0, AudioListener.volume);
        AudioListener.volume = 1;
        Engine.Start("GamePlay1");
        Assert.Equal(0, AudioListener.volume);
        Engine.Start("Menu");
        // Only btnSoundOn brings full volume back on the next level start.
        Play.Run("click MainMenu ButtonClicked btnSoundOn");
        Engine.Start("GamePlay1");
        Assert.Equal(1, AudioListener.volume);
    }

    /// <summary>
    /// Only Google Play has a separate more-games link; for the other stores MoreappsLink must
    /// equal MarkeetLink, hence moreApps ?? link.
    /// </summary>
    [Theory]
    [InlineData(Global.MARKEET.GOOGLE_PLAY, "http://play.google.com/store/apps/details?id=pelvidor.assassin.sniper.mission", "https://play.google.com/store/apps/details?id=com.privoTo.angry.bull&hl=en")]
    [InlineData(Global.MARKEET.APP_STORE, "itms://itunes.com/apps/pelvidor.assassin.sniper.mission", null)]
    [InlineData(Global.MARKEET.AMAZON, "http://www.amazon.com/gp/mas/dl/android?p=pelvidor.assassin.sniper.mission", null)]
    [InlineData(Global.MARKEET.SAMSUNG, "http://apps.samsung.com/earth/appquery/appDetail.as?COUNTRY_CODE=PAK&appId=pelvidor.assassin.sniper.mission", null)]
    public void StoreButtonsOpenTheCurrentStoresLinks(Global.MARKEET store, string link, string moreApps)
    {
        Play.Start("Menu");
        Global.currentMarkeet = store;
        Assert.Equal(link, Global.MarkeetLink);
        Assert.Equal(moreApps ?? link, Global.MoreappsLink);
        Play.Run("click MainMenu ButtonClicked btnRateUs", "click MainMenu ButtonClicked btnleaderBoard");
        // Rate us and leaderboard both open the store link; the trailing newline keeps a longer
        // URL with the same start from being counted.
        Assert.Equal(2, Play.Count("Application.OpenURL: " + link + "\n"));
        Play.Run("click MainMenu ButtonClicked btnMoreGame");
        // More games has to be the last URL opened.
        Assert.EndsWith("Application.OpenURL: " + (moreApps ?? link) + "\n", Play.Log);
    }

    [Fact]
    public void GameplayPromotionButtonsOpenTheirStorePages()
    {
        Play.Start("GamePlay1");
        // Each promotion button opens its own store page; only presence in the log is checked, not
        // order.
        Play.Run("click GamePlay btnClick Abumlance", "click GamePlay btnClick superHero", "click GamePlay btnClick blueWhale", "click GamePlay btnClick animal");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.city.ambulance.rescue.driver.simulator2017", Play.Log);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.grand.superhero.city", Play.Log);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.shark.game.challenge2017", Play.Log);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.animal.transport.truck.cargo.simulator.game", Play.Log);
    }

    [Fact]
    public void ExitDialogOpensClosesAndQuits()
    {
        Play.Start("Menu");
        // Escape toggles the exit dialog, closing it when open and opening it from the first menu;
        // btnNo closes it and btnYes quits through Application.Quit.
        Play.Run("click MainMenu ButtonClicked btnQuite");
        Play.Shown("exitDailog !firstMenu");
        Play.Run("key Escape");
        Play.Shown("firstMenu !exitDailog");
        Play.Run("key Escape");
        Play.Shown("exitDailog !firstMenu !WeponMenu !settingsMenu");
        Play.Run("click MainMenu ButtonClicked btnNo");
        Play.Shown("firstMenu !exitDailog");
        Play.Run("key Escape", "click MainMenu ButtonClicked btnYes");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("Application.Quit", Play.Log);
    }

    [Fact]
    public void RatingBonusNeedsAnAnsweredRequest()
    {
        // Takes a free loopback port and closes it, so the proxy set from it refuses connections
        // and any HttpClient request fails as if there were no network.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
        closed.Stop();
        Play.Start("Menu");
        PlayerPrefs.SetInt("totalCoins", 500);
        // With the request failing, the error panel replaces the bonus panel, its OK button
        // appears within two seconds, and the coins stay at 500.
        Play.Run("click MainMenu ButtonClicked getBonusClicked", "click MainMenu ButtonClicked rate5StarsClicked");
        Play.Shown("errorPanel !bonusPanel");
        Play.Run("wait 2");
        Play.Shown("errorPanelOkBtn");
        Assert.Equal("No Internet available.\nPlease! check your network.", Play.Get<Text>("erroPanelText").text);
        Assert.Equal(500, PlayerPrefs.GetInt("totalCoins", 0));
        Play.Shown("getBonusBtn");

        // A one-shot proxy accepts a single connection, reads the request line and answers 200
        // with an empty body, which is enough for the stub WWW to finish without error.
        TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
        Task.Run(async () =>
        {
            using (TcpClient client = await proxy.AcceptTcpClientAsync())
            {
                await new StreamReader(client.GetStream()).ReadLineAsync();
                await client.GetStream().WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
            }
        });
        // After OK closes the error panel, a second rating attempt succeeds, adding 2000 to reach
        // 2500 and hiding the bonus button.
        Play.Run("click MainMenu ButtonClicked errorPanelOkBtn", "click MainMenu ButtonClicked rate5StarsClicked", "wait 2");
        proxy.Stop();
        Play.Shown("!errorPanel !getBonusBtn");
        Assert.Equal(2500, PlayerPrefs.GetInt("totalCoins", 0));
        // The Coins text is still empty right after the reward and reads 2500 only five seconds
        // later.
        Assert.Equal("", Play.Get<Text>("Coins").text);
        Play.Run("wait 5");
        Assert.Equal("2500", Play.Get<Text>("Coins").text);
    }

    [Fact]
    public void KeyDKeepsTheSavedProgress()
    {
        Play.Start("Menu");
        // Progress is written to disk before D is pressed, and a fresh menu start must still read
        // 3.
        PlayerPrefs.SetInt("MissionUnlock", 3);
        PlayerPrefs.Save();
        Play.Run("key D");
        Engine.Start("Menu");
        Assert.Equal(3, PlayerPrefs.GetInt("MissionUnlock", 1));
    }

    [Fact]
    public void MissionListOpensTheUnlockedMissionsAndStartsTheChosenOne()
    {
        Play.Start("Menu");
        PlayerPrefs.SetInt("MissionUnlock", 3);
        // btnBackToMenu reloads the menu, giving a second load line, and starts the activity
        // indicator.
        Play.Run("click MainMenu ButtonClicked btnBackToMenu");
        Assert.Equal(2, Play.Count("Scene loaded: Menu"));
        Assert.Contains("Handheld.StartActivityIndicator", Play.Log);
        // Backing out of the level list returns to the weapon menu without loading the level.
        Play.Run("click MainMenu ButtonClicked btnPlay", "click levelSelection SetActive true", "click levelSelection levelbtnClick bACK");
        Play.Shown("WeponMenu !levelSelection !loadingScreen");
        Assert.Equal(0, Play.Count("Scene loaded: GamePlay1"));
        Play.Run("click levelSelection SetActive true");
        // With MissionUnlock at 3, levels 1 to 3 are interactable with no lock image, while for
        // example level 4 must be non-interactable with its lock shown.
        for (int i = 1; i <= 15; i++)
        {
            Assert.Equal(i <= 3, Play.Get<Button>("levels" + i).interactable);
            Assert.Equal(i > 3, Engine.Find("lockimgelist" + i).activeSelf);
        }
        // The level number is sent as a string; the loading screen shows at once, and only the
        // next Engine.Frame loads build index 1 with currentLevel 2.
        Engine.Find("levelSelection").SendMessage("levelbtnClick", "2");
        Play.Shown("loadingScreen !levelSelection");
        Engine.Frame();
        Assert.Equal(2, Global.currentLevel);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Engine.Find("levelHandler"));
    }

    [Fact]
    public void ShareLogsInOnceAndSharesTheGamesLink()
    {
        Play.Start("Menu");
        // Two shares must log in only once but share, and report success, twice.
        Play.Run("click FacebookController Facebooksahre", "click FacebookController Facebooksahre");
        Assert.Equal(1, Play.Count("FB.LogInWithReadPermissions"));
        Assert.Equal(2, Play.Count("FB.ShareLink: Grand NY Real Fire Fighter https://play.google.com/store/apps/details?id=com.privoto.grand.ny.real.fire.fighter.city.superhero.rescue.mission18"));
        Assert.Equal(2, Play.Count("sahre sucessfully"));
    }
}
