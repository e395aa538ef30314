// Job 1: the run.
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	[Fact]
	public void SwipesChangeLaneAndHeightWhileTheDistanceGrows()
	{
		// Hints are switched off before the scene starts, so no tutorial trigger stops time
		// between the swipes.
		PlayerPrefsX.SetBool(GameEnums.canShowHelp, false);
		GameScene.Start();
		Host.Run(0.5f);
		PlyerMStright p = PlyerMStright.playerStraight;
		Assert.Equal(1, p.currentIndex);
		int before = int.Parse(Gui_PlayArea.gui.distanceTxt.text);

		// A rightward swipe moves the runner from lane index 1 to 2, near x 10. An upward swipe
		// lifts it above 3, and it lands back near 1 a second later.
		Host.Swipe(300, 0);
		Host.Run(0.5f);
		Assert.Equal(2, p.currentIndex);
		Assert.InRange(p.myplayer.transform.position.x, 9, 11.01f);

		Host.Swipe(0, 300);
		Host.Run(0.1f);
		Assert.True(p.myplayer.transform.position.y > 3);
		Host.Run(1);
		Assert.InRange(p.myplayer.transform.position.y, 0.9f, 1.1f);
		Assert.True(int.Parse(Gui_PlayArea.gui.distanceTxt.text) > before + 10);
	}
}
