// Stand-in for the publisher's store and mail helpers, which can't be had here: each opens its page
// through Application.OpenURL.
using UnityEngine;

public static class AGameUtils {
	public static void SendFeedbackMail() { Application.OpenURL("mailto:feedback@example.com?subject=Feedback"); }
	public static void rateUsLink() { Application.OpenURL("https://store.example.com/app"); }
	public static void moreAppsLink() { Application.OpenURL("https://store.example.com/developer"); }
}
