/*
 * Drives the notification and reward rules through the pause, resume, quit and push commands, from
 * a fresh start for each fact. The stored time under sysString decides whether resuming pays the
 * return gift.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class RewardTests
{
    public RewardTests() { Start(); }

    [Fact]
    public void ReturnRewardOnlyAfterADayAndTheReminderIsCancelled()
    {
        Do("pause");
        // Pausing schedules reminder 2 for one day, given in seconds.
        Assert.Equal(24 * 60 * 60, LocalNotification.pending[2]);
        Do("resume");
        Assert.Equal("NO", PlayerPrefs.GetString("NotifyGift"));
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Empty(LocalNotification.pending);

        Do("pause");
        // Moving the stored time back a day makes resume pay 100 coins and cancel the reminder.
        PlayerPrefs.SetString("sysString", DateTime.Now.AddDays(-1).ToBinary().ToString());
        Do("resume");
        Assert.Equal("OneDay", PlayerPrefs.GetString("NotifyGift"));
        Assert.Equal(2100, PlayerPrefs.GetInt("TotalCoins"));

        PlayerPrefs.SetString("sysString", "0");
        Do("quit");
        Assert.NotEqual("0", PlayerPrefs.GetString("sysString"));
        Assert.True(LocalNotification.pending.ContainsKey(2));
    }

    [Fact]
    public void PushNotificationAddsFiveHundredCoins()
    {
        Do("push hello");
        Assert.Equal(2500, PlayerPrefs.GetInt("TotalCoins"));
    }
}
