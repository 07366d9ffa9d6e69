// Stand-in for Simple Android Notifications' icon type (SimpleAndroidNotifications.NotificationIcon), named by NotificationParams only.
namespace SimpleAndroidNotifications
{
	public enum NotificationIcon { }
}
