using System.IO;
using UnityEngine;
using Welravia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
    internal static string FreshDataPath() =>
        Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welravia-tests", Path.GetRandomFileName())).FullName;

    [Fact]
    public void IntroRunsToTheFirstConsentPopup()
    {
        Boot.Start(FreshDataPath());
        var policy = Object.FindObjectOfType<PolicyPopupView>();
        Assert.True(Boot.Run(() => policy.uiContainer.activeSelf, 300));
    }
}
