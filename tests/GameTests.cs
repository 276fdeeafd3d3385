/*
 * Checks the example's scenes end to end through the Example helpers: each test builds a scene,
 * drives it with clicks, presses and Example.Run, then asserts on positions, rotations, flags and
 * whether objects still exist. Several tests set shared static state (CameraOverView.cameraState,
 * the screen resolution, the UI culture), which is why parallel runs are switched off for the
 * assembly.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using Size = RR_ScreenState.EScreenSize;
using State = CameraOverView.CAMERASTATE;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the game does, run through the example's scenes.
public class GameTests
{
	/// <summary>
	/// Tolerance is 0.05 either way, so an expected 0.5 accepts anything from 0.45 to 0.55.
	/// </summary>
	static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.05f, expected + 0.05f);

	/// <summary>
	/// The click near the top left must bring up rate. The centre click must then hide rate and
	/// shelter and disable the credits button. Running to 2.3 lets the camera move settle before
	/// callers read it.
	/// </summary>
	static Credits OpenCredits()
	{
		Credits credits = Example.Credits(1136, 640);
		Example.Click(0.1f, 0.9f);
		Assert.True(credits.rate.activeSelf);
		Example.Click(0.5f, 0.5f);
		Assert.False(credits.rate.activeSelf || credits.shelter.activeSelf || credits.btnCredits.collider.enabled);
		Example.Run(2.3f);
		return credits;
	}

	[Theory]
	[InlineData("fr-FR", "word_FR(Clone)")]
	[InlineData("ru-RU", "internationalword_RU_word(Clone)")]
	[InlineData("de-DE", "internationalword_German_word(Clone)")]
	[InlineData("", "word_EN(Clone)")]
	public void LanguageModelFollowsTheSystemLanguage(string culture, string model)
	{
		// An empty name gives the invariant culture, which is expected to fall back to the English
		// model.
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		LanguageFbx fbx = Example.Language();
		Example.Run(Example.dt);
		Assert.Equal(model, fbx.languageRoot.GetChild(0).name);
	}

	[Fact]
	public void LightFadesFromBlackInOneSecond()
	{
		Renderer light = Example.Light();
		Example.Run(0.55f);
		// Alpha near 0.5 at 0.55 and exactly 0 by 1.1 means a fade of about one second that ends
		// clamped at zero.
		Near(0.5f, light.material.color.a);
		Example.Run(1.1f);
		Assert.Equal(0f, light.material.color.a);
	}

	[Fact]
	public void CreditsButtonTakesTheCameraToTheCredits()
	{
		Credits credits = OpenCredits();
		Near(20f, credits.cam.transform.position.x);
		Near(190f, credits.cam.transform.rotation.eulerAngles.y);
		Near(-3f, credits.targetCredit.position.y);
		Assert.True(credits.backgroundCollider.enabled && credits.overbtn.collider.enabled);
	}

	[Fact]
	public void CreditsWrapScrollAndFollowTheDrag()
	{
		Credits credits = OpenCredits();
		// Pushing the text just past 3.1 must wrap it to -3, and just past -3.1 must wrap it to 3.
		credits.targetCredit.position = new Vector3(20f, 3.1f, -8f);
		Example.Run(2.35f);
		Near(-3f, credits.targetCredit.position.y);
		credits.targetCredit.position = new Vector3(20f, -3.1f, -8f);
		Example.Run(2.4f);
		Near(3f, credits.targetCredit.position.y);
		Example.Run(3.4f);
		// Six presses step from 0.5 to 0.75 in 0.05 steps before the release, and the text should
		// end near y 0.75.
		for (int i = 0; i <= 5; i++)
			Example.Press(0.5f, 0.5f + i * 0.05f, true);
		Example.Press(0.5f, 0.75f, false);
		Example.Run(5.3f);
		Near(0.75f, credits.targetCredit.position.y);
	}

	[Fact]
	public void BackButtonReturnsTheCameraAndIsIgnoredOnTheWay()
	{
		Credits credits = OpenCredits();
		AudioSource sound = credits.cam.GetComponent<AudioSource>();
		Example.Click(0.5f, 0.1f);
		// Clearing the flag lets the second click, made while the camera is still moving back, be
		// checked for not playing the sound.
		sound.isPlaying = false;
		Example.Run(2.6f);
		Example.Click(0.5f, 0.1f);
		Assert.False(sound.isPlaying);
		Example.Run(3.5f);
		// A destroyed Unity object compares equal to null, so this checks that the credit text is
		// gone by 3.5.
		Assert.True(credits.targetCredit == null);
		Example.Run(4.5f);
		Near(0f, credits.cam.transform.localPosition.x);
		Near(180f, credits.cam.transform.rotation.eulerAngles.y);
		// By 4.5 the button is usable again, but the shelter only reappears by 5.
		Assert.True(credits.btnCredits.collider.enabled && !credits.shelter.activeSelf);
		Example.Run(5f);
		Assert.True(credits.shelter.activeSelf);
	}

	[Fact]
	public void CementHintScalesInPlaysItsClipAndGoes()
	{
		CementDrawHand cement = Example.Cement();
		Example.Run(2.1f);
		Assert.True(cement.dragPath.activeSelf && cement.handMesh.enabled && cement.tapPartical.isPlaying);
		Example.Run(3.6f);
		Assert.True(cement == null);
	}

	[Fact]
	public void HandMeshIsHiddenUnderItsThreshold()
	{
		CementDrawHand cement = Example.Cement();
		// The cement hand uses a fixed 0.05 threshold, while Hand_Share reads its own canSeeScale.
		Shown(cement.scale_CTR, cement.handMesh, 0.05f);
		Hand_Share hint = Example.Hand(State.CEMENT, "tap", 0);
		Shown(hint.scale_CTR, hint.handMesh, hint.canSeeScale);
	}

	static void Shown(Transform scale, Renderer mesh, float threshold)
	{
		Example.Run(0.1f);
		// Only the x scale is varied, 0.01 above and then below the threshold, with a short run
		// after each change.
		scale.localScale = new Vector3(threshold + 0.01f, 1f, 1f);
		Example.Run(0.15f);
		Assert.True(mesh.enabled);
		scale.localScale = new Vector3(threshold - 0.01f, 1f, 1f);
		Example.Run(0.2f);
		Assert.False(mesh.enabled);
	}

	[Theory]
	[InlineData("tap", -2f)]
	[InlineData("drag", -1.6f)]
	public void TimedHintShowsMovesAndGoes(string name, float y)
	{
		Hand_Share hint = Example.Hand(State.CEMENT, name, 0);
		Example.Run(2.7f);
		Assert.Equal("Start", hint.hand.state);
		Assert.True(hint.tapParticle.isPlaying || hint.handPath.enabled);
		Example.Run(4.6f);
		// By 4.6 the hand has moved to y -2 for tap or -1.6 for drag, its state reads End, and the
		// particle and path are off.
		Near(y, hint.handMain.position.y);
		Assert.Equal("End", hint.hand.state);
		Assert.False(hint.tapParticle.isPlaying || hint.handPath.enabled);
		Example.Run(5.6f);
		Assert.True(hint == null);
	}

	[Theory]
	[InlineData(4, 10f, 8f)]
	[InlineData(5, 12.5f, 4f)]
	public void VideoPlayDragHintTargetsTheRoof(int beams, float x, float y)
	{
		Hand_Share hint = Example.Hand(State.VIDEOPLAY, "drag", beams);
		Example.Run(Example.dt);
		// The target depends on the beam count: 4 beams give (10, 8, 0) and 5 give (12.5, 4, 0).
		Assert.Equal(new Vector3(x, y, 0f), hint.target.position);
	}

	[Theory]
	[InlineData(State.PAINT, "paint")]
	[InlineData(State.CEMENT, "Cement_shuini_hand_an")]
	public void PaintHintPlaysItsClipAndGoes(State state, string name)
	{
		Hand_Share hint = Example.Hand(state, name, 0);
		Example.Run(1.9f);
		Assert.True(hint.handPath.enabled);
		Example.Run(3.6f);
		Assert.Equal("Animation", hint.hand.state);
		Example.Run(4.6f);
		Assert.True(hint == null);
	}

	[Fact]
	public void DestryThisStopsTheHintAndRemovesIt()
	{
		Hand_Share hint = Example.Hand(State.PAINT, "paint", 0);
		Example.Run(1.9f);
		// SendMessage calls DestryThis on every component of the object. Emission and path must
		// stop at once, while the object itself is gone by 3.
		hint.gameObject.SendMessage("DestryThis");
		Assert.False(hint.tapParticle.enableEmission || hint.handPath.enabled);
		Example.Run(3f);
		Assert.True(hint == null);
	}

	[Fact]
	public void OverviewRemovesAnyHint()
	{
		Hand_Share hint = Example.Hand(State.PAINT, "paint", 0);
		Example.Run(2f);
		// cameraState is an int, so the enum is cast. Switching to OVERVIEW must remove a running
		// hint within 0.05.
		CameraOverView.cameraState = (int)State.OVERVIEW;
		Example.Run(2.05f);
		Assert.True(hint == null);
	}

	[Theory]
	[InlineData(640, 1136, Size._16to9)]
	[InlineData(960, 640, Size._3to2)]
	[InlineData(1024, 768, Size._4to3)]
	public void ScreenSizeIsTheNearestRatio(int width, int height, Size size)
	{
		// 1136/640 is 1.775, above the 16:9/3:2 midpoint of about 1.639. 960/640 is 1.5, above the
		// 3:2/4:3 midpoint of about 1.417. 1024/768 is 1.333, below both.
		Screen.SetResolution(width, height, false);
		Assert.Equal(size, RR_ScreenState.GetScreenSize());
	}
}
