/*
 * Signs in from the main menu against a PhotonServer and a GreenServer on loopback, both started
 * once for the class on free ports. Start points the game at them through PHOTON_SERVER and
 * GREEN_SERVER, sets a simulated Facebook user, loads MainMenu and opens the online sign-in. Each
 * test then takes the guest, registered-account or Facebook path and checks whether the lobby is
 * reached or an error box is shown. Dispose runs after every test, disconnecting both clients and
 * clearing the variables, so no connection carries into the next test.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Facebook.Unity;
using StandIn;
using Syvania.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;
using VelviRix;
using Xunit;

public class SignInTests : IDisposable
{
	static readonly int photonPort = PhotonServer.Start(0), greenPort = GreenServer.Start(0);

	public void Dispose()
	{
		PhotonNetwork.Disconnect();
		GreenClient.Instance.Disconnect();
		Environment.SetEnvironmentVariable("PHOTON_SERVER", null);
		Environment.SetEnvironmentVariable("GREEN_SERVER", null);
	}

	internal static void Start(string photon = null)
	{
		// A null address uses the local PhotonServer; a test can pass another address to aim at a
		// port that nothing listens on.
		Environment.SetEnvironmentVariable("PHOTON_SERVER", photon ?? "localhost:" + photonPort);
		Environment.SetEnvironmentVariable("GREEN_SERVER", "localhost:" + greenPort);
		FB.SimulatedUser = "Fb Tester";
		Engine.Reset();
		Scenes.RegisterAll();
		SceneManager.LoadScene("MainMenu");
		Engine.Frame();
		Engine.Click("PlayOnlineButton");
		Engine.Frame();
	}

	/// <summary>Runs frames in real time (the servers answer from their threads) until done, at most 5 s.</summary>
	internal static bool Until(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		while (!done() && clock.ElapsedMilliseconds < 5000)
		{
			Engine.Frame();
			Thread.Sleep(2);
		}
		return done();
	}

	/// <summary>
	/// Being in the lobby means the Multiplayer scene is active and PhotonNetwork is connected.
	/// </summary>
	internal static bool InLobby() => SceneManager.GetActiveScene().name == "Multiplayer" && PhotonNetwork.connected;

	static string Message() => Engine.Find("MessageText")?.GetComponent<Text>().text;

	/// <summary>
	/// A refusal needs the expected message, no connection and a cancel button on the message box;
	/// the last term is a Unity object, which is true when found.
	/// </summary>
	static bool Refused(string message) => Until(() => Message() == message) && !PhotonNetwork.connected && Engine.Find("MessageBoxCancel");

	static string T(L10nKeys key) => Localization.Translate(key);

	[Fact]
	public void GuestReachesTheLobbyNamedFromItsId()
	{
		Start();
		Engine.Click("GuestButton");
		Assert.True(Until(InLobby));
		// The expected nickname is the stored guest id with its dashes removed, cut to the first
		// 16 characters and upper-cased.
		Assert.Equal(PlayerPrefs.GetString(PlayerPrefsKeys.GuestId).Replace("-", "").Substring(0, 16).ToUpper(), PhotonNetwork.player.NickName);
	}

	[Fact]
	public void RegisteredAccountReachesTheLobbyAndWrongPasswordIsRefused()
	{
		Start();
		var name = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
		Engine.Click("RegisterButton");
		Engine.Frame();
		foreach (var field in new[] { "Name", "Email", "ConfirmEmail", "Password", "ConfirmPassword" })
			Engine.Type("Register" + field + "Input", field.EndsWith("Email") ? name + "@mail.test" : field.EndsWith("Password") ? "secret1" : name);
		Engine.Type("RegisterConfirmEmailInput", "other@mail.test");
		Engine.Click("RegisterSendButton");
		// The mismatch is reported at once, without waiting, so it is found before any request is
		// sent.
		Assert.Equal(T(L10nKeys.error_emails_not_match), Message());
		Engine.Type("RegisterConfirmEmailInput", name + "@mail.test");
		Engine.Click("RegisterSendButton");
		Assert.True(Until(() => Message() == T(L10nKeys.welcome)));

		Engine.Click("PasswordRecoverButton");
		Engine.Type("RecoveryEmailInput", name + "@mail.test");
		Engine.Click("RecoverySendButton");
		Assert.True(Until(() => Message() == T(L10nKeys.check_your_inbox)));

		Engine.Type("NameInput", name);
		Engine.Type("PasswordInput", "wrong1");
		Engine.Click("LoginButton");
		// The server's own error text is shown as the message, and the connection is dropped.
		Assert.True(Refused("InvalidUsernameOrPassword: Invalid username or password"));
		Engine.Type("PasswordInput", "secret1");
		Engine.Click("LoginButton");
		Assert.True(Until(InLobby));
		Assert.Equal(name, PhotonNetwork.player.NickName);
	}

	[Fact]
	public void EmptyNameThenEmptyPasswordAreRefusedBeforeAnyRequest()
	{
		Start();
		Engine.Click("LoginButton");
		Assert.Equal(T(L10nKeys.error_enter_name), Message());
		Engine.Type("NameInput", "someone");
		Engine.Click("LoginButton");
		Assert.Equal(T(L10nKeys.error_enter_password), Message());
		// No info box appeared, so neither check started a request.
		Assert.Null(Engine.Find("Info"));
	}

	[Fact]
	public void PhotonServerDownEndsInTheErrorBox()
	{
		// Binding port 0 and then stopping yields a free loopback port that nothing listens on
		// when the game connects.
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		var address = "localhost:" + ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Start(address);
		Engine.Click("GuestButton");
		Assert.True(Refused(T(L10nKeys.error_connection_failed)));
	}

	[Fact]
	public void FacebookReachesTheLobby()
	{
		Start();
		Engine.Click("FacebookButton");
		Assert.True(Until(InLobby));
	}

	[Fact]
	public void CancelledFacebookSignInEndsInTheErrorBox()
	{
		Start();
		// With no simulated user, the Facebook sign-in fails.
		FB.SimulatedUser = null;
		Engine.Click("FacebookButton");
		Assert.True(Refused(T(L10nKeys.error_facebook_login_failed)));
	}
}
