/*
 * Tests three rules: which font is chosen for a given screen width, that a second hide of the road
 * block is refused and leaves the shown zone and the lane limit alone, and that random number
 * draws are distinct and stay in a half-open range.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the game rests on.
public class RuleTests {

	[Fact]
	public void fontThresholdsAndWhiteSkippingTheCopy() {
		GameObject go = new GameObject();
		GUIText text = go.AddComponent<GUIText>();
		FontSelect select = go.AddComponent<FontSelect>();
		for(int i=0; i<FontSelect.MAX_FONTS_COUNT; i++) {
			select.fonts[i] = new Font();
		}
		select.isSetColer = true;
		// Each width sits just below or on the 300, 400 and 500 boundaries, so 399 still picks
		// font 1 while 400 picks font 2.
		int[] widths = { 299, 300, 399, 400, 499, 500 };
		int[] fonts = { 0, 1, 1, 2, 2, 3 };
		for(int i=0; i<widths.Length; i++) {
			Screen.width = widths[i];
			select.Awake();
			Assert.Same(select.fonts[fonts[i]], text.font);
		}
		Assert.Null(text.material);
	}

	[Fact]
	public void roadExHiddenTwiceRunsItsExitOnce() {
		ExampleScene scene = JobTests.start();
		RoadEx zone = scene.roadCtrl.roadexList[0];
		Assert.True(scene.roadBlock.show(new Vector3(0, 0, 100)));
		Assert.True(scene.roadBlock.hide());
		Assert.True(zone.show(new Vector3(0, 0, 100)));
		// Zeroed so the check below shows that the refused hide left it unchanged.
		AiCreator.limitLane = 0;
		Assert.False(scene.roadBlock.hide());
		Assert.Same(zone, RoadEx.currentRoadEx);
		Assert.Equal(0, AiCreator.limitLane);
	}

	[Fact]
	public void randomNumsGiveEachNumberOnce() {
		Assert.Equal(Enumerable.Range(0, 5), MathUtil.getRandomNums(0, 5, 5).OrderBy(n => n));
		// Upper bound is exclusive: from 3 to 10, four distinct values between 3 and 9.
		int[] some = MathUtil.getRandomNums(3, 10, 4);
		Assert.Equal(4, some.Distinct().Count());
		Assert.All(some, n => Assert.InRange(n, 3, 9));
	}
}
