// Tests of the UI screens (jobs 4.1–4.24 of the inventory) and the rules they rest on.
using System.Linq;
using UnityEngine;
using Welravia;
using Xunit;
using static UIScenes;

public class UIScreenTests
{
    const string Hud = "GroupGameHUD/GroupLeftSideUI/ButtonMap/ImageNotice GroupGameHUD/GroupLeftSideUI/ButtonJournal/ImageNotice " +
        "GroupGameHUD/GroupLeftSideUI/ButtonStoryReview GroupGameHUD/GroupLeftSideUI/ButtonTeatime GroupGameHUD/GroupRightSideUI/ButtonPromotion/TextName " +
        "GroupGameHUD/GroupRightSideUI/ButtonPromotion/TextTimeRemaining GroupGameHUD/GroupRightSideUI/ButtonPause/TextName " +
        "GroupGameHUD/GroupRightSideUI/ButtonAchievement/ImageNotice GroupGameHUD/GroupRightSideUI/ButtonIllust " +
        "GroupGameHUD/GroupLeftSideUI/ButtonMap:B GroupGameHUD/GroupLeftSideUI/ButtonJournal:B GroupGameHUD/GroupRightSideUI/ButtonPromotion:B " +
        "GroupGameHUD/GroupRightSideUI/ButtonPause:B GroupGameHUD/GroupRightSideUI/ButtonAchievement:B";

    [Fact] // 4.1
    public void HudShowsTheJournalBadgeOnNormalStatusAndItsButtonOpensTheJournal()
    {
        Boot();
        var hud = View<GameHUDUIView>(Hud);
        var button = hud.uiContainer.transform.Find("GroupGameHUD/GroupLeftSideUI/ButtonJournal");
        var badge = button.Find("ImageNotice").gameObject;
        badge.SetActive(false);
        var opened = Catch<OpenJournalUICommand>();
        Pub(new ShowJournalUINewNoticeCommand());
        Pub(new GameStatusChangeCommand { NextStatus = GameStatus.Normal });
        Assert.True(hud.uiContainer.activeSelf && badge.activeSelf);
        Click(button);
        Assert.Single(opened);
        Assert.False(badge.activeSelf);
    }
}
