using UnityEngine;
using System.Collections;

/// <summary>
/// Schedules local reminders. Each kind has a fixed ID (1 free diamond, 2 daily reward, 3 stamina),
/// so rescheduling replaces a reminder instead of stacking another.
/// </summary>
public class NotificationManager : MonoBehaviour
{
    public static NotificationManager self;

    public IEnumerator Start()
    {
        // self is set before the wait, so other scripts can use it immediately, while registration
        // runs only at the end of the first frame.
        self = this;

        yield return new WaitForEndOfFrame();

        RegisterForNotif();
    }

    #region Additional public functions

    /// <summary>
    /// Cancel notification by parameter
    /// </summary>
    public void CancelFreeDiamondNotif()
    {
        CancelLocalNotification(1);
    }

    /// <summary>
    /// Schedule the free diamond notification
    /// </summary>
    public void SetFreeDiamondNotif(int time)
    {
        // Cancel-then-schedule keeps at most one pending reminder per ID.
        CancelLocalNotification(1);
        // time is the delay in seconds from now, passed through as ScheduleLocalNotification's
        // seconds.
        ScheduleLocalNotification(Application.productName, "Your FREE diamond is ready!", time, 1);
    }

    /// <summary>
    /// Schedule the daily reward notification
    /// </summary>
    public void SetDailyRewardNotification(int time)
    {
        CancelLocalNotification(2);
        ScheduleLocalNotification(Application.productName, "Your daily reward is ready!", time, 2);
    }

    /// <summary>
    /// Schedule the stamina full notification
    /// </summary>
    public void SetStaminaFullNotification(int time)
    {
        CancelLocalNotification(3);
        ScheduleLocalNotification(Application.productName, "Your stamina has fully restored!", time, 3);
    }

    #endregion
    #region Additional public functions

    /// <summary> 
    /// Register device for notifications mechanism
    /// </summary>
    private void RegisterForNotif()
    {
    }

    /// <summary>
    /// Schedule local notification
    /// </summary>
    /// <param name="title">Title.</param>
    /// <param name="message">Message.</param>
    /// <param name="seconds">Number of seconds to elapse before notificaiton</param>
    /// <param name="id">Identifier</param>
    public void ScheduleLocalNotification(string title, string message, int seconds, int id)
    {
        // Every reminder uses the app's product name as its title.
        LocalNotification.SendNotification(id, seconds, title, message, new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);
    }

    /// <summary>
    /// Cancels the local notification
    /// </summary>
    /// <param name="id">Identifier</param>
    public void CancelLocalNotification(int id)
    {
        LocalNotification.CancelNotification(id);
    }

    #endregion

}
