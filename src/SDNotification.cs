/// <summary>
/// How a local notification repeats once registered (iOSNotification.RegisterLocalNotification).
/// </summary>
public enum SDNotification
{
	EveryHour
}
