// Stand-in for Prime31's Etcetera plug-in (Android): the native alert, web view, mail composer and
// progress dialog (hide). Nothing is shown: the host reads what is open and answers the alert.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public class Alert
		{
			public string title, message;
			public string[] buttons;
		}

		public class Mail
		{
			public string to, subject, body;
			public bool isHTML;
		}

		// Host-side: the alert on screen (null when none), the last web view opened, the mails composed.
		public static Alert openAlert;
		public static string lastWebViewUrl;
		public static List<Mail> mails = new List<Mail>();

		public static void showAlert(string title, string message, string positiveButton)
		{
			openAlert = new Alert { title = title, message = message, buttons = new[] { positiveButton } };
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			openAlert = new Alert { title = title, message = message, buttons = new[] { positiveButton, negativeButton } };
		}

		public static void showWebView(string url) { lastWebViewUrl = url; }

		public static bool isEmailAvailable() { return true; }

		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
		{
			mails.Add(new Mail { to = toAddress, subject = subject, body = text, isHTML = isHTML });
		}

		// No progress dialog is ever shown here, so there is nothing to hide.
		public static void hideProgressDialog() { }

		// Host-side: the player presses the button labelled label on the open alert.
		public static void answerAlert(string label)
		{
			if (openAlert == null || Array.IndexOf(openAlert.buttons, label) < 0) throw new InvalidOperationException("No open alert has the button " + label);
			openAlert = null;
			EtceteraAndroidManager.Raise(label);
		}

		// Host-side: the player cancels the open prompt.
		public static void cancelPrompt()
		{
			openAlert = null;
			EtceteraAndroidManager.Cancel();
		}

		// Host-side: forgets the alert, web view, mails and listeners (a fresh device).
		public static void Reset()
		{
			openAlert = null;
			lastWebViewUrl = null;
			mails.Clear();
			EtceteraAndroidManager.Reset();
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;
		public static event Action promptCancelledEvent;

		internal static void Raise(string label)
		{
			if (alertButtonClickedEvent != null) alertButtonClickedEvent(label);
		}

		internal static void Cancel()
		{
			if (promptCancelledEvent != null) promptCancelledEvent();
		}

		internal static void Reset()
		{
			alertButtonClickedEvent = null;
			promptCancelledEvent = null;
		}
	}
}
