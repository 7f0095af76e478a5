using Xunit;

public class AnalyticsTests
{
    /// <summary>
    /// Each record call reaches the phone's Java side with its arguments.
    /// </summary>
    [Fact]
    public void RecordCallsReachTheJavaBridge()
    {
        Run.Open("UIScene");
        string printed = Run.Printed(() =>
        {
            CollectInfoEvent.Instance.RecordLevel("start", "1");
            CollectInfoEvent.Instance.buy("citie", 1, 8);
            CollectInfoEvent.Instance.use("citie", 1, 8);
            CollectInfoEvent.Instance.bonus(100, 2);
            CollectInfoEvent.Instance.pay(6, 600, 1);
            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.UseMagnet, "a", "b");
        });

        string bridge = "AndroidJavaObject.Call com.unity3d.player.UnityPlayer.currentActivity.";
        Assert.Contains(bridge + "RecordLevel(start, 1)", printed);
        Assert.Contains(bridge + "buy(citie, 1, 8)", printed);
        Assert.Contains(bridge + "use(citie, 1, 8)", printed);
        Assert.Contains(bridge + "bonus(100, 2)", printed);
        Assert.Contains(bridge + "pay(6, 600, 1)", printed);
        // SendEvent is only built for Android, so here it calls nothing.
        Assert.DoesNotContain("SendEvent", printed);
    }
}
