// Jobs 7.1-7.4 (rewarded ads, analytics, currency spends, achievements) and the rules they rest on.
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameDataEditor;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Welravia;
using Xunit;
using static Flow;
using static Scenes;

public class ServiceTests
{
    static AdsHUDView AdsHud(bool online)
    {
        Boot();
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        Record(GDEItemKeys.Game_RepeatableRewardProduct_R_Reward_Ads)["rewardCrown"] = 30;
        var hud = View<AdsHUDView>(":B TextName:T TextTimeRemaining:T");
        UnityHost.RunFrames(3);
        return hud;
    }

    [Fact] // 7.1
    public void WatchingAnAdPaysCrownsAndStartsTheCooldown()
    {
        var box = AdsHud(true).uiContainer.transform;
        var popups = Catch<ShowModalPopupCommand>();
        Click(box);
        UnityHost.RunFrames(2);
        popups.Single().YesCallback();
        UnityHost.RunFrames(4);
        Assert.Equal("rewardedVideo", Advertisement.Shown.Single());
        Assert.Equal("30", Crowns);
        Assert.False(box.GetComponent<Button>().interactable);
        Assert.Equal("09:59", box.Find("TextTimeRemaining").GetComponent<TMPro.TextMeshProUGUI>().text);
    }

    [Fact] // 7.1: offline, the button only says so
    public void OfflineAdButtonShowsNoAd()
    {
        var box = AdsHud(false).uiContainer.transform;
        var popups = Catch<ShowModalPopupCommand>();
        Click(box);
        UnityHost.RunFrames(3);
        Assert.Equal(ResourceManager.GetLocalizedText(GDEItemKeys.Game_LocalizedText_Local_Internet), popups.Single().Header);
        Assert.Empty(Advertisement.Shown);
        Assert.Equal("0", Crowns);
    }

    [Fact] // 7.2
    public void QuestStartIsSentToAnalytics()
    {
        Boot();
        GM.EventManager.QuestManager.ExecuteSetupQuest(new EventDetailInfo("Quest_1_1"));
        var sent = UnityEngine.Analytics.Analytics.Sent.Single(e => e.Key == "AnalyticsQuestStartEvent");
        Assert.Equal("Quest_1_1", sent.Value["EventID"]);
    }

    [Theory] // 7.3: after the free first one (4.14), a tea-time hint costs crowns, and without enough nothing is spent
    [InlineData(true, 15, "5", true)]
    [InlineData(true, 5, "5", false)]
    public void TeatimeHintSpendsCrownsOnlyWhenTheyCoverIt(bool freeUsed, int crowns, string left, bool hinted)
    {
        Boot();
        Record(GDEItemKeys.Game_ConsumableIAPProduct_C_IAP_HintMessage)["purchaseCost"] = 10;
        ObscuredPrefs.SetBool("Key_FreeHintUsed", freeUsed);
        EncryptedStorage.IncreaseCurrency(crowns);
        var box = View<TeatimeHUDView>(":B").uiContainer.transform;
        UnityHost.RunFrames(2);
        var popups = Catch<ShowModalPopupCommand>();
        var hints = Catch<ShowHintUICommand>();
        var shortages = Catch<ShowPredefinedPopupCommand>();
        Click(box);
        popups.Single().YesCallback();
        Assert.Equal(left, Crowns);
        Assert.Equal(hinted, hints.Count == 1);
        Assert.Equal(!hinted, shortages.Any(s => s.PredefinedPopupType == PredefinedPopupType.ShortageOfCurrency));
        Assert.Equal(!hinted, box.GetComponent<Button>().interactable);
        Assert.True(ObscuredPrefs.GetBool("Key_FreeHintUsed"));
    }

    [Fact] // 7.4
    public void LoadRestoresTheAchievementsTheStoryHasReached()
    {
        Boot();
        var order = 0;
        foreach (var name in new[] { "ChapterTwo", "ChapterThree", "ChapterFour", "BeginningOfStory" })
            Gde("User_AchievementItem", "Achievement_" + name, "name", name, "order", order++, "achievementType", "Normal",
                "localizedTitleKey", "Local_Ads", "popupContents", new List<object> { "Local_Ads" });
        var buttons = string.Join(" ", Enumerable.Range(1, 25).Select(i => $"Buttons/Button{i}:B Buttons/Button{i}/Title:T Buttons/Button{i}/Trophy:I Buttons/Button{i}/ImageNotice"));
        var popup = string.Join(" ", Enumerable.Range(1, 5).Select(i => $"PnlPopup/PnlBoard/Contents/Button{i}:B PnlPopup/PnlBoard/Contents/Button{i}/TextTitle:T PnlPopup/PnlBoard/Contents/Button{i}/ImageDeco:I"));
        View<AchievementUIView>(buttons + " " + popup + " ButtonShowAll:B ButtonHideCompletion:B ButtonHideCompletion/ImageNotice ButtonCloseAchievement:B " +
            "ImageHeader/TextHeader:T PnlPopup/PnlBoard/ButtonClosePopup:B PnlPopup/PnlBoard/TextAchievementTitle:T PnlPopup/PnlBoard/Contents/TextDescription:T");
        UnityHost.RunFrames(2);
        WriteSave("Variable[\"Chapter\"]=2; Item[\"Quest_1\"].Entry_1_State=\"success\";");
        Pub(new LoadAllDataCommand());
        Assert.Equal(new[] { true, true, false, true },
            new[] { "ChapterTwo", "ChapterThree", "ChapterFour", "BeginningOfStory" }.Select(n => new GDEUser_AchievementItemData("Achievement_" + n).isUnlocked));
    }
}
