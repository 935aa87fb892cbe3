/*
 * Keeps a single object alive across scene loads, records when the app was paused or quit, and on
 * resume grants 100 coins if at least a day has passed. Pausing or quitting saves the current time
 * to PlayerPrefs and schedules local notification 2 for a day later. Resuming reruns Start to
 * measure elapsed time, sets NotifyGift, and cancels that notification.
 */
using UnityEngine;
using System;

public class NotificationManager : MonoBehaviour
{
     DateTime currentDate;
     DateTime oldDate;
     TimeSpan difference;
     long savedTime;

    /// <summary>
    /// Static, so shared by every instance: the first Awake keeps its object, and any later copy
    /// destroys itself.
    /// </summary>
    static bool instanceKept = false;
    void Awake()
    {
        if (!instanceKept)
        {
            DontDestroyOnLoad(this.gameObject);
            instanceKept = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }


    void Start()
    {
        currentDate = System.DateTime.Now;
        // With no saved value the default "0" gives FromBinary(0), DateTime.MinValue, so the
        // difference becomes very large.
        savedTime = Convert.ToInt64(PlayerPrefs.GetString("sysString", "0"));
        DateTime oldDate = DateTime.FromBinary(savedTime);

        print("oldDate: " + oldDate);
        difference = currentDate.Subtract(oldDate);

        print("Difference: " + difference);
        print("Difference: " + difference.Seconds);

    }

    void OnApplicationPause(bool PauseStatus)
    {

        if (PauseStatus)
        {
            PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
            LocalNotification.SendNotification(2, 24 * 60 * 60, "Grand Auto 5", "Come Back & get 100 Coins.", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "notify_icon_big", LocalNotification.NotificationExecuteMode.Inexact);
        }
        else
        {
            // Recomputes difference from the time saved at pause.
            Start();
            // 24*60*60 is 86400 seconds; e.g. 90000 seconds away passes and adds 100 coins.
            if (difference.TotalSeconds >= (24 * 60 * 60))
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 100);
                PlayerPrefs.SetString("NotifyGift", "OneDay");
            }
            else
            {
                PlayerPrefs.SetString("NotifyGift", "NO");
            }
            // Same id 2 as scheduled on pause or quit.
            LocalNotification.CancelNotification(2);
        }
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
        print("Quited");
        LocalNotification.SendNotification(2, 24 * 60 * 60, "Grand Auto 5", "Come Back & get 100 Coins.", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "notify_icon_big", LocalNotification.NotificationExecuteMode.Inexact);
    }
}
