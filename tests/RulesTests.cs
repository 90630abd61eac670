/*
 * Checks two rules without a scene: the sound and music switches kept by Constants, and the
 * seven-day gift counter of CheckDailyBonuns.
 */
using UnityEngine;
using Xunit;

public class RulesTests : EngineTest
{
    [Fact]
    public void Sound_and_music_are_on_until_switched_off()
    {
        Assert.True(Constants.isSoundOn());
        Assert.True(Constants.isMusicOn());
        // Both switches start on; 1 turns one off and 0 turns it back on.
        Constants.setSound(1);
        Constants.setMusic(1);
        Assert.False(Constants.isSoundOn());
        Assert.False(Constants.isMusicOn());
        Constants.setSound(0);
        Assert.True(Constants.isSoundOn());
    }

    [Fact]
    public void Daily_gift_cycles_through_seven_days_and_pays_into_cash()
    {
        var go = new GameObject("DailyBonusCheck");
        var check = go.AddComponent<CheckDailyBonuns>();
        check.DailyBonus = new GameObject("DailyBonus");
        for (int day = 1; day <= 6; day++)
        {
            check.RewardCollected(100);
            Assert.Equal(day, check.CurrentGiftStatus());
        }
        // The seventh gift wraps the status back to 0, while the seven payments of 100 add up to
        // 700 cash.
        check.RewardCollected(100);
        Assert.Equal(0, check.CurrentGiftStatus());
        Assert.Equal(700, PlayerPrefs.GetInt("Cash"));
    }
}
