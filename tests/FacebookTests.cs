/*
 * Drives the game's Facebook scenes through the World host. Each test loads a scene, issues host
 * commands with Run, such as tap, click, type, wait, load, online and friend, and then asserts on
 * scene objects, PlayerPrefs and the records the Facebook, mail and studio-server fakes keep. The
 * constructor signs the device account in and empties the studio post list, so every test starts
 * with a known account and no posts. Rows and Active read the live scene through Engine.Objects,
 * and DragFriends feeds the list's gesture by hand. The two survey tests share
 * FillTheSurveyAtTheResults and differ only in how the stored form post later reaches the server.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using Xunit;

// Facebook through FacebookController's states: login, logout and invite, the leaderboard, scores, the survey
// form and its post to the studio server, the 3D-text form; then the friend to beat, the form validators and the
// form's retry. The device's account is Ana Souza (id "me").
public class FacebookTests : World
{
	public FacebookTests()
	{
		Facebook.instance.signIn("me", "Ana Souza");
		// The post list is shared static state on the fake server, so clearing it keeps Empty and
		// Single counts scoped to one test.
		Servers.Studio.posts.Clear();
	}

	static UserRecordFrame[] Rows()
	{
		// The result follows Engine.Objects order, and the leaderboard asserts compare that order
		// with the ranking order.
		return Engine.Objects.Select(o => o.GetComponent<UserRecordFrame>()).Where(r => r != null).ToArray();
	}

	static bool Active(string name)
	{
		// This requires activeInHierarchy, so an object under an inactive parent counts as hidden,
		// and an absent object also gives false.
		return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
	}

	[Fact]
	public void LoginFromMenuAndSettingsThenLogoutAndTheOfflineLabel()
	{
		Load("MainMenu");
		// Connecting from the menu completes the Facebook mission, so only its done marker should
		// be showing.
		Run("tap FacebookConnect", "wait 0.5", "click Missions");
		Assert.True(Active("MissionFacebookDone"));
		Assert.False(Active("MissionFacebook"));

		Run("load Settings_Uga", "wait 0.1");
		Assert.Equal("Sair do Facebook", Text("FacebookLabel"));
		// The label shows the logout text, so this tap ends the session. The 2.5 s wait lets it
		// settle, and the second tap logs back in.
		Run("tap ConnectFacebook", "wait 2.5");
		Assert.False(FacebookAndroid.isSessionValid());
		Assert.Equal("Conectar ao Facebook", Text("FacebookLabel"));
		Run("tap ConnectFacebook", "wait 2.5");
		Assert.True(FacebookAndroid.isSessionValid());
		Assert.Equal("Sair do Facebook", Text("FacebookLabel"));

		// The session is still valid here, yet offline the label shows the no-connection text
		// instead.
		Run("online no", "load Settings_Uga", "wait 0.1");
		Assert.Equal("Sem conexao com a internet", Text("FacebookLabel"));
	}

	// A drag of dy pixels up the friends' list (the host's drag drives pan gestures only).
	static void DragFriends(float dy)
	{
		// The gesture is stepped through Began, Changed and Ended, with ScreenPosition moved from
		// the origin to (0, dy) in between, so the list sees a vertical drag of dy.
		SimpleTapGesture g = Commands.Find("FriendsList").GetComponent<SimpleTapGesture>();
		g.ScreenPosition = Vector2.zero;
		g.SetState(Gesture.GestureState.Began);
		g.ScreenPosition = new Vector2(0, dy);
		g.SetState(Gesture.GestureState.Changed);
		g.SetState(Gesture.GestureState.Ended);
		// Two frames let the list apply and clamp the move before the caller reads its position.
		Engine.Run(2);
	}

	[Fact]
	public void LeaderboardLogsInShowsTheFriendsRowsWithPicturesThatScrollThenInvites()
	{
		// The five friends are given in descending score order, which is the order the rows must
		// show, numbered from 1.
		Run("friend Bia 300", "friend Caio 120", "friend Duda 90", "friend Edu 60", "friend Flor 30");
		Load("MainMenu");
		Run("load leaderboard", "wait 0.1", "tap ConnectFacebook", "wait 1");
		UserRecordFrame[] rows = Rows();
		Assert.Equal(new[] { "1 - Bia", "2 - Caio", "3 - Duda", "4 - Edu", "5 - Flor" }, rows.Select(r => r.name.text));
		Assert.Equal(new[] { "300", "120", "90", "60", "30" }, rows.Select(r => r.record.text));
		// The first row's photo texture is named after that friend.
		Assert.Equal("friend_Bia", rows[0].photo.renderer.material.mainTexture.name);
		// After login the same button becomes the invite action that is tapped further down.
		Assert.Equal("Convide seus amigos", Text("FacebookLabel"));

		Transform list = Commands.Find("Friends").transform;
		// The drags show the clamp. A 200 drag moves the list to 12, a further 400 only reaches
		// 14, and -1000 returns it to 0, so y stays between 0 and 14.
		DragFriends(200);
		Assert.Equal(12, list.localPosition.y, 2);
		DragFriends(400);
		Assert.Equal(14, list.localPosition.y, 2);
		DragFriends(-1000);
		Assert.Equal(0, list.localPosition.y, 2);

		Run("tap ConnectFacebook", "wait 0.1");
		// FacebookAndroid.invites records each link sent, and there is exactly one here.
		Assert.Equal(new[] { "https://fb.me/YOUR_APP_LINK_ID" }, FacebookAndroid.invites);

		// Scores asked for once the session has ended stop at the error state.
		FacebookController fb = (FacebookController)Object.FindObjectOfType(typeof(FacebookController));
		Run("load leaderboard");
		// Waiting for ST_09_GETTING_ME first makes the logout land while the request is in flight.
		// Until allows 1 s for each state.
		Assert.True(Until(() => fb.state == FaceBookStates.ST_09_GETTING_ME, 1));
		FacebookAndroid.logout();
		Assert.True(Until(() => fb.state == FaceBookStates.ERR_03_GENERAL_ERROR, 1));
	}

	[Fact]
	public void EndGameLoginPostsTheMatchARecordGoesToMeScoresAndTheRunShowsTheFriendToBeat()
	{
		Run("friend Bia 40", "friend Caio 20");
		Load("MainMenu");
		// matchPoints holds the finished match's score, which logging in from the results posts.
		PlayerPrefs.SetInt("matchPoints", 500);
		Run("load End_Game_Skate", "wait 0.1", "tap ConnectFacebook", "wait 1");
		Assert.Equal(new[] { 500 }, Facebook.instance.postedScores);
		UserRecordFrame[] rows = Rows();
		// The own 500 beats 40 and 20, so the device account heads the list, shown by first name
		// only.
		Assert.Equal(new[] { "1 - Ana", "2 - Bia", "3 - Caio" }, rows.Select(r => r.name.text));
		// The own row's name gets a different colour from the white friend rows.
		Assert.Equal(new Color(1, 0.8f, 0.05f, 1), rows[0].name.color);
		Assert.Equal(Color.white, rows[1].name.color);

		FacebookController fb = (FacebookController)Object.FindObjectOfType(typeof(FacebookController));
		// 900 is above the posted 500 and is sent. 800 is below the new best and is not, so only
		// 900 is added.
		fb.SaveScore(900);
		fb.SaveScore(800);
		Assert.Equal(new[] { 500, 900 }, Facebook.instance.postedScores);

		Run("load GameScene", "wait 1");
		// Early in the run the target is the lowest friend score, 20, shown with that friend's
		// picture.
		Assert.Equal("20", Text("FriendToBeatScore"));
		Assert.Equal("friend_Caio", Commands.Find("FriendToBeatFace").renderer.material.mainTexture.name);
		// This steps at most 300 frames until points pass 20, and the bound ends the loop even if
		// points never get there.
		for (int i = 0; i < 300 && GameControl._instance.points <= 20; i++)
		{
			Engine.Step();
		}
		Run("wait 0.1");
		// Once 20 is passed, the next friend up, at 40, becomes the target.
		Assert.Equal("40", Text("FriendToBeatScore"));
	}

	// From the menu to the results with 500 stars: logged out, the results pop up the survey form; fill it in.
	void FillTheSurveyAtTheResults()
	{
		Load("MainMenu");
		PlayerPrefs.SetInt("totalStars", 500);
		// Each type is followed by a click on the same field to confirm the entry before the
		// gender option is picked.
		Run("load End_Game_Skate", "wait 1.5", "type Nome Ana", "click Nome", "type Idade 15", "click Idade", "click Feminino");
	}

	[Fact]
	public void SurveyFormMailsSignsAndReachesTheStudioServerOnceLoggedIn()
	{
		FillTheSurveyAtTheResults();
		UnityEngine.UI.Button send = Commands.Find("Enviar").GetComponent<UnityEngine.UI.Button>();
		// Send stays disabled until every answer is given, and the skating answer is the last one
		// missing.
		Assert.False(send.interactable);
		Run("click AndaDeSkate");
		Assert.True(send.interactable);
		Run("click Enviar");
		// The form goes out as a mail, and the entered name is kept under fr_name.
		Assert.Equal("survey@forms.example", EtceteraAndroid.mails.Last().to);
		Assert.Equal("Ana", PlayerPrefs.GetString("fr_name"));
		// Sending completes the form mission and hides the girl button, but nothing has been
		// posted to the studio server yet.
		Run("load MainMenu", "wait 0.5", "click Missions");
		Assert.True(Active("MissionFormDone"));
		Assert.False(Active("GirlButton"));
		Assert.Empty(Servers.Studio.posts);

		// Connecting at the results and then opening the menu twice delivers the form once. Single
		// fails on both zero and two posts.
		Run("load End_Game_Skate", "wait 0.1", "tap ConnectFacebook", "wait 1", "load MainMenu", "wait 0.5", "load MainMenu", "wait 0.5");
		Dictionary<string, string> post = Servers.Studio.posts.Single();
		Assert.StartsWith("INSERT INTO", post["Yosqlstring"]);
		// A successful post removes the pending-send key.
		Assert.False(PlayerPrefs.HasKey("form_begin_assync_send"));
	}

	[Fact]
	public void FieldsFormFocusesByTapKeepsTheLimitsAndEnablesSendOnlyWhenAllAreValid()
	{
		Load("FieldsForm");
		FieldBehaviour name = Commands.Find("_01_name").GetComponent<FieldBehaviour>();
		// The first field starts with focus, shown by its selected background texture.
		Assert.Equal("FieldSelected", name.fieldBackground.material.mainTexture.name);
		// Tapping the next field moves focus away: the name is kept, judged valid, and its
		// background turns unselected.
		Run("type _01_name Ana", "wait 0.2", "tap _02_email");
		Assert.Equal("Ana", Text("_01_name"));
		Assert.True(name.valid);
		Assert.Equal("FieldUnselected", name.fieldBackground.material.mainTexture.name);

		Run("type _02_email ana@mail.com", "wait 0.2", "tap _03_age", "type _03_age 123", "wait 0.3");
		// Typing 123 leaves 12, so the age field holds at most two characters.
		Assert.Equal("12", Text("_03_age"));
		Run("tap _04_month", "type _04_month 5", "wait 0.2", "tap _05_year", "type _05_year 2001", "wait 0.2",
			"tap _06_city", "type _06_city Recife", "wait 0.2", "tap _07_state", "type _07_state PE", "wait 0.2");
		ButtonSendMessage send = Commands.Find("Send").GetComponent<ButtonSendMessage>();
		// Send stays off until Done is tapped with every field valid. Setting year 1800 and
		// tapping Done again turns it back off, so each Done re-checks all fields.
		Assert.False(send.enabled);
		Run("tap Done", "wait 0.2");
		Assert.True(send.enabled);
		Run("tap _05_year", "type _05_year 1800", "wait 0.2", "tap Done", "wait 0.2");
		Assert.False(send.enabled);
	}

	[Fact]
	public void FriendToBeatIsTheLowestScoreNotYetPassedThenMyOwn()
	{
		// Each player's name is its id and it has no picture. The own entry "me" holds 50.
		Dictionary<string, FacebookPlayer> ranking = new[] { ("me", 50), ("duda", 80), ("bia", 300), ("caio", 120) }
			.ToDictionary(p => p.Item1, p => new FacebookPlayer(p.Item1, p.Item1, p.Item2, null));
		FacebookRanking rank = new FacebookRanking("me", ranking);
		// From 50, the lowest higher score is 80.
		Assert.Equal(80, rank.scoreToBeat);
		// Tying 80 does not pass it, so the call returns false. 81 passes it, and the target moves
		// to 120.
		Assert.False(rank.UpdateMyScore(80));
		Assert.True(rank.UpdateMyScore(81));
		Assert.Equal(120, rank.scoreToBeat);
		// 301 passes everyone, including 300, and the target falls back to the own entry's 50.
		Assert.True(rank.UpdateMyScore(301));
		Assert.Equal(50, rank.scoreToBeat);

		// With no score of my own, past the last friend there is nobody left to beat.
		rank = new FacebookRanking("me", ranking.Where(p => p.Key != "me").ToDictionary(p => p.Key, p => p.Value));
		Assert.False(rank.UpdateMyScore(301));
	}

	[Fact]
	public void FieldValidatorsCheckRangesEmailAndStateAndFixTheCase()
	{
		Load("FieldsForm");
		(string field, string bad, string good, string shown)[] cases =
		{
			("_02_email", "ana.mail.com", "ANA@MAIL.COM", "ana@mail.com"),
			("_03_age", "0", "99", "99"),
			("_04_month", "13", "12", "12"),
			("_05_year", "1911", "2012", "2012"),
			("_07_state", "p", "pe", "PE"),
		};
		// Each tuple names the field, an input that must be rejected, one that must be accepted,
		// and the text shown after accepting it, for example an upper-case email shown lower-cased
		// and "pe" shown as "PE".
		foreach ((string field, string bad, string good, string shown) in cases)
		{
			FieldBehaviour f = Commands.Find(field).GetComponent<FieldBehaviour>();
			// Tapping the name field takes focus away, which is when the field validates.
			Run("tap " + field, "type " + field + " " + bad, "wait 0.2", "tap _01_name", "wait 0.2");
			// The field and input go into the message so a failing case can be told apart.
			Assert.False(f.valid, field + " " + bad);
			Run("tap " + field, "type " + field + " " + good, "wait 0.2", "tap _01_name", "wait 0.2");
			Assert.True(f.valid, field + " " + good);
			Assert.Equal(shown, Text(field));
		}
	}

	[Fact]
	public void FormPostKeptWhileOfflineOrFailingIsRetriedOnTheNextMenu()
	{
		FillTheSurveyAtTheResults();
		// Sending the survey and then connecting leaves the form post waiting for the menu.
		Run("click AndaDeSkate", "click Enviar", "tap ConnectFacebook", "wait 1");

		// While offline, the menu holds the post back.
		Run("online no", "load MainMenu", "wait 0.5");
		Assert.Empty(Servers.Studio.posts);
		// Removing the studio host's handler makes the online request fail to resolve. It is
		// restored after that load so the next attempt can succeed.
		System.Func<WWW, object> studio = WWW.servers["studio.example"];
		WWW.servers.Remove("studio.example");
		Run("online yes", "load MainMenu", "wait 0.5");
		WWW.servers["studio.example"] = studio;
		Assert.Contains("Error: POST ERROR: Could not resolve host", Engine.Log);
		// After the failure the pending key is still stored, so the next menu tries again.
		Assert.True(PlayerPrefs.HasKey("form_begin_assync_send"));

		Run("load MainMenu", "wait 0.5");
		Assert.Single(Servers.Studio.posts);
		// The retry delivers exactly one post and clears the key.
		Assert.False(PlayerPrefs.HasKey("form_begin_assync_send"));
	}
}
