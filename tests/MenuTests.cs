using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    [Fact]
    public void LanguageChoiceStoresItClosesThePanelAndStartsTheFadeTwoSecondsLater()
    {
        var canvas = Make<FadeCanvas>("Canvas");
        canvas.gameObject.AddComponent<CanvasGroup>();
        canvas.enabled = false;
        var menu = Make<MenuManager2>("LanguagePanel", canvas.transform);
        menu.TextPanel = new GameObject("TextPanel");
        menu.TextPanel.SetActive(false);
        menu.GameFont = new Font();
        Engine.Frames(1);

        menu.SetEnglish();
        Assert.Equal(1, PlayerPrefs.GetInt("LanguageIsSet"));
        Assert.Equal("English", Localize.currentLanguage);
        Assert.False(menu.gameObject.activeSelf);
        Assert.True(menu.TextPanel.activeSelf);
        Engine.Seconds(1.9f);
        Assert.False(canvas.enabled);
        Engine.Seconds(0.2f);
        Assert.True(canvas.enabled);
    }
}
