using UnityEngine;

/// <summary>
/// Thin wrapper over the Google Analytics prefab; every public log call ends in
/// LogEventGoogleAnalytics or LogTimingGoogleAnalytics, so googleAnalytics must be assigned before
/// any of them runs.
/// </summary>
public class AnalyticsManager : SingletonMonoBehaviour<AnalyticsManager>
{
    /// <summary>
    /// AnalyticsのPrefabを入れて下さい
    /// </summary>
    public GoogleAnalyticsV4 googleAnalytics;

    private void Start()
    {
        AppsFlyer.setAppID("YOUR_APPSFLYER_APP_ID");
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
    }

    /// <summary>
    /// Tapのイベントログを送る用(カテゴリによって反映されるログが変わる)
    /// 必要ならこのメソッドを引数追加などで拡張して下さい
    /// </summary>
    /// <param name="_eventName"> Analyticsに記載する負担 </param>
    public void TapEventAnalyticsLog(string _eventName)
    {
        // The event name becomes the event category and the gesture kind becomes the action, so
        // reports group by event name and split by Tap, Flick, Swipe or Count.
        LogEventGoogleAnalytics(_eventName, "Tap");
    }

    /// <summary>
    /// Flickのイベントログを送る用(カテゴリによって反映されるログが変わる)
    /// 必要ならこのメソッドを引数追加などで拡張して下さい
    /// </summary>
    /// <param name="_eventName"> Analyticsに記載する負担 </param>
    public void FlickEventAnalyticsLog(string _eventName)
    {
        LogEventGoogleAnalytics(_eventName, "Flick");
    }
    /// <summary>
    /// Swipeのイベントログを送る用(カテゴリによって反映されるログが変わる)
    /// 必要ならこのメソッドを引数追加などで拡張して下さい
    /// </summary>
    /// <param name="_eventName"> Analyticsに記載する負担 </param>
    public void SwipeEventAnalyticsLog(string _eventName)
    {
        LogEventGoogleAnalytics(_eventName, "Swipe");
    }
    /// <summary>
    /// 毎回イベントが起きたタイミングで送るイベントログを送る用
    /// 意図的にスワイプや振る、回転の計測をしたい場合はこの関数を使用して下さい
    /// </summary>
    /// <param name="_eventName"></param>
    public void CountEventAnalyticsLog(string _eventName)
    {
        // Same shape as the gesture loggers, with "Count" as the action, so repeated sends of one
        // name add up under that name.
        LogEventGoogleAnalytics(_eventName, "Count");
    }

    /// <summary>
    /// 管理に困るためTimingはTimingCategory一つで送ることを想定して作成した関数
    /// 他のログを送る際の参照もできるようにしています
    /// </summary>
    /// <param name="_timingCategory"> TimingCategoryの名前 キーワード、グラフ名になる</param>
    /// <param name="_timingInterval"> 任意のタイミングで取る作成時間を設定</param>
    /// <param name="_timingName">  指標の名前 分かりやすい感じで任意で設定 </param>
    /// <param name="_timingLabel"> ラベル</param>
    public void TimingAnalyticsLog(string _timingCategory, long _timingInterval, string _timingName, string _timingLabel)
    {
        // Arguments pass through in the same order as LogTimingGoogleAnalytics; the interval is a
        // long with no unit conversion here.
        LogTimingGoogleAnalytics(_timingCategory, _timingInterval, _timingName, _timingLabel);
    }

    /// <summary>
    /// Google Analyticsへの送信イベントログ
    /// </summary>
    /// <param name="_eventCategory"></param>
    /// <param name="_eventAction"></param>
    void LogEventGoogleAnalytics(string _eventCategory, string _eventAction)
    {
        // Category and action are set from the arguments in this order; swapping them here would
        // swap what every report groups by.
        googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory(_eventCategory).SetEventAction(_eventAction));
    }


    /// <summary>
    /// Google Analyticsへの送信タイミングログ
    /// 必要な値の説明
    /// Category	-> keyワード	-> グラフタイトルの名称
    /// Interval	-> 時間
    /// Label		-> ラベル
    /// Name		-> 指標の名前
    /// </summary>
    /// <param name="_timingCategory"></param>
    /// <param name="_timingInterval"></param>
    /// <param name="_timingName"></param>
    /// <param name="_timingLabel"></param>
    void LogTimingGoogleAnalytics(string _timingCategory, long _timingInterval, string _timingName, string _timingLabel)
    {
        // Category, interval, name and label are chained in one builder, and no field is left at
        // its default.
        googleAnalytics.LogTiming(new TimingHitBuilder().SetTimingCategory(_timingCategory).SetTimingInterval(_timingInterval).SetTimingName(_timingName).SetTimingLabel(_timingLabel));
    }
}
