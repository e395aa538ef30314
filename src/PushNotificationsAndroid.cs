/*
 * The push notification id of this device; empty until a push id arrives.
 */
public class PushNotificationsAndroid {

	public static string myPushTag = string.Empty;
}
