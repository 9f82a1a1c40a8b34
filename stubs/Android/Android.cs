// Stand-in for the Android native plug-in: messages, dialogs, the share intent, billing,
// Google Play sign-in and leaderboards, push messages, Instagram and the +1 button.
// Nothing reaches a device or a service: each call records what was asked or answers as
// the plug-in's events do. Billing answers unpaid unless a test's own call approves.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidMessage
{
	/// <summary>Messages shown, in order.</summary>
	public static readonly List<(string title, string text)> shown = new List<(string, string)>();
	static AndroidMessage() => Host.Resets += shown.Clear;

	public static void Create(string title, string text)
	{
		shown.Add((title, text));
		Console.WriteLine("[message] " + title + ": " + text);
	}
}

/// <summary>A dialog on screen; the host answers it with Answer.</summary>
public class AndroidPopUp
{
	/// <summary>Dialogs opened, in order.</summary>
	public static readonly List<AndroidPopUp> shown = new List<AndroidPopUp>();
	static AndroidPopUp() => Host.Resets += shown.Clear;

	public string message;
	public event Action<AndroidDialogResult> ActionComplete;

	protected AndroidPopUp(string message)
	{
		this.message = message;
		shown.Add(this);
	}

	public void Answer(AndroidDialogResult result) => ActionComplete?.Invoke(result);
}

public class AndroidDialog : AndroidPopUp
{
	AndroidDialog(string message) : base(message) { }
	public static AndroidDialog Create(string title, string message, string yes, string no) => new AndroidDialog(message);
}

public class AndroidRateUsPopUp : AndroidPopUp
{
	AndroidRateUsPopUp(string message) : base(message) { }

	public static AndroidRateUsPopUp Create(string title, string message, string url, string yes, string later, string no) =>
		new AndroidRateUsPopUp(message);
}

public static class AndroidSocialGate
{
	/// <summary>Shares started, in order, with the image when there was one.</summary>
	public static readonly List<(string text, Texture2D image)> shares = new List<(string, Texture2D)>();
	static AndroidSocialGate() => Host.Resets += shares.Clear;

	public static void StartShareIntent(string title, string text, string filter = "") => shares.Add((text, null));
	public static void StartShareIntent(string title, string text, Texture2D image, string filter = "") => shares.Add((text, image));
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class BillingResult
{
	public bool isSuccess;
	public GooglePurchaseTemplate purchase;
}

public class AndroidInAppPurchaseManager
{
	public static readonly AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager();
	public static event Action<BillingResult> ActionBillingSetupFinished, ActionRetrieveProducsFinished, ActionProductPurchased;
	public readonly List<string> consumed = new List<string>();
	bool approveNext;

	static AndroidInAppPurchaseManager() => Host.Resets += () =>
	{
		ActionBillingSetupFinished = ActionRetrieveProducsFinished = ActionProductPurchased = null;
		instance.consumed.Clear();
		instance.approveNext = false;
	};

	/// <summary>For a test's own call only: the next purchase is paid.</summary>
	public void ApproveNextPurchase() => approveNext = true;

	public void loadStore()
	{
		ActionBillingSetupFinished?.Invoke(new BillingResult { isSuccess = true });
		ActionRetrieveProducsFinished?.Invoke(new BillingResult { isSuccess = true });
	}

	public void purchase(string sku)
	{
		var paid = approveNext;
		approveNext = false;
		ActionProductPurchased?.Invoke(paid
			? new BillingResult { isSuccess = true, purchase = new GooglePurchaseTemplate { SKU = sku } }
			: new BillingResult { isSuccess = false });
	}

	public void Consume(string sku) => consumed.Add(sku);
}

public class GooglePlayConnectionResult { }

public class GooglePlayConnection
{
	public static readonly GooglePlayConnection Instance = new GooglePlayConnection();
	public static GPConnectionState state;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	static GooglePlayConnection() => Host.Resets += () =>
	{
		state = GPConnectionState.STATE_UNCONFIGURED;
		ActionConnectionResultReceived = null;
	};

	public void connect()
	{
		state = GPConnectionState.STATE_CONNECTED;
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult());
	}
}

public class GooglePlayResult
{
	public bool isSuccess;
	public string message;
}

public class GPLeaderBoard
{
	public long score;
}

public class GooglePlayManager
{
	public static readonly GooglePlayManager Instance = new GooglePlayManager();
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
	readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();
	/// <summary>Boards shown, in order.</summary>
	public readonly List<string> shown = new List<string>();
	static GooglePlayManager() => Host.Resets += () =>
	{
		ActionLeaderboardsLoaded = null;
		Instance.boards.Clear();
		Instance.shown.Clear();
	};

	/// <summary>The host's part: a board that exists on the service.</summary>
	public GPLeaderBoard AddLeaderBoard(string id) => boards[id] = new GPLeaderBoard();

	public void LoadLeaderBoards()
	{
		bool connected = GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
		ActionLeaderboardsLoaded?.Invoke(new GooglePlayResult { isSuccess = connected, message = connected ? "" : "Not connected to Google Play" });
	}

	public GPLeaderBoard GetLeaderBoard(string id) => boards.TryGetValue(id, out var b) ? b : null;
	public void ShowLeaderBoardById(string id) => shown.Add(id);

	public void SubmitScoreById(string id, long score)
	{
		if (boards.TryGetValue(id, out var b)) b.score = score;
	}
}

public class GP_GCM_RegistrationResult { }

public class GoogleCloudMessageService
{
	public static readonly GoogleCloudMessageService instance = new GoogleCloudMessageService();
	public static event Action<GP_GCM_RegistrationResult> ActionCMDRegistrationResult;
	public static event Action<string> ActionCouldMessageLoaded;
	public static event Action<string, Dictionary<string, object>, bool> ActionGameThriveNotificationReceived;
	public bool registered, listening;
	string last = "";

	static GoogleCloudMessageService() => Host.Resets += () =>
	{
		ActionCMDRegistrationResult = null;
		ActionCouldMessageLoaded = null;
		ActionGameThriveNotificationReceived = null;
		instance.registered = instance.listening = false;
		instance.last = "";
	};

	public void RgisterDevice()
	{
		registered = true;
		ActionCMDRegistrationResult?.Invoke(new GP_GCM_RegistrationResult());
	}

	public void InitPushNotifications() => listening = true;
	public void InitOneSignalNotifications() => listening = true;

	/// <summary>The host's part: a push notification arrives.</summary>
	public void Deliver(string message, Dictionary<string, object> data, bool isActive)
	{
		last = message;
		if (listening) ActionGameThriveNotificationReceived?.Invoke(message, data, isActive);
	}

	public void LoadLastMessage() => ActionCouldMessageLoaded?.Invoke(last);
}

public enum InstagramPostResult { Success, NoApplicationInstalled }

public class AndroidInstagramManager
{
	public static readonly AndroidInstagramManager instance = new AndroidInstagramManager();
	public static event Action<InstagramPostResult> OnPostingCompleteAction;
	/// <summary>What the next post reports; a test may set a failure.</summary>
	public static InstagramPostResult result;
	static AndroidInstagramManager() => Host.Resets += () =>
	{
		OnPostingCompleteAction = null;
		result = InstagramPostResult.Success;
	};

	public void Share(Texture2D image, string text) => OnPostingCompleteAction?.Invoke(result);
}

public class AN_PlusButton
{
	/// <summary>Buttons shown, in order.</summary>
	public static readonly List<AN_PlusButton> shown = new List<AN_PlusButton>();
	static AN_PlusButton() => Host.Resets += shown.Clear;

	public event Action ButtonClicked;

	public AN_PlusButton(string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation) { }
	public void SetGravity(TextAnchor anchor) { }
	public void Show() => shown.Add(this);

	/// <summary>The host's part: the player taps the button.</summary>
	public void Click() => ButtonClicked?.Invoke();
}

public static class AN_PlusButtonProxy
{
	/// <summary>Proxy buttons on screen, by id.</summary>
	public static readonly HashSet<int> visible = new HashSet<int>();
	static AN_PlusButtonProxy() => Host.Resets += visible.Clear;

	public static void show(int id) => visible.Add(id);
	public static void hide(int id) => visible.Remove(id);
}
