using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    [Fact]
    public void FirstStartShowsIntroAndLevelZeroWinsIntoLevelOne()
    {
        Play.fresh();
        Gui.instance.showStart();
        Assert.Equal(1, PlayerPrefs.GetInt("help"));
        Assert.True(Play.at("Canvas/help/info").activeSelf);
        Assert.NotNull(Game.instance.player.getLevelObj("bt_l0"));
        Play.wait(1);
        Assert.StartsWith("“蠢蠢纸片", Gui.instance.start_text.text);

        Play.click("bt_l0");
        Assert.Equal("sound55", Sound.instance.auSources[0].clip.name);
        Play.wait(1.48f);
        Assert.False(Game.instance.win_obj.activeSelf);
        Play.wait(0.04f);
        Assert.True(Game.instance.win_obj.activeSelf);
        Assert.False(Play.at("Canvas/playing/bt1_l0").activeSelf);
        Play.wait(1);
        Play.click("Canvas/win/next");
        Assert.Equal(1, Game.levelNo);
        Assert.NotNull(Game.instance.player.getLevelObj("water"));
        Assert.False(Game.instance.win_obj.activeSelf);
    }
}
