/*
 * Plays a pass-and-play exchange: Ann plans a defense, Ben throws a touchdown and kicks, then Ben
 * plans the next defense and Ann throws.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PassAndPlayTests
{
	[Fact]
	public void ThePlayerWhoDidNotPlanTheDefenseThrowsScoresAndPlansTheNextDefense()
	{
		// Starts from a coin toss in which Ann defends first.
		CoinTossTests.PassAndPlay(false);
		Host.Wait(0.1f);
		Assert.True(Game.Shows("Ann, you're up!"));
		Host.Tap("Ready!");
		Host.Tap("DONE");
		Game.WaitFor("Offense_scene", 5);
		Host.Wait(0.1f);
		Assert.True(Game.Shows("Ben, you're up!"));
		Host.Tap("Ready!");
		Host.Wait(6.2f);
		Transform ball = Game.Find<Offense_toss>().ball;
		// From z 140 with no wind, a 150-pixel toss scores a touchdown, as in the offense tests.
		ball.position = new Vector3(0, 5, 140);
		GameState.instance.setWindDirection(0);
		Host.Wait(0.1f);
		OffenseTests.Toss(0, 150);
		Host.Wait(6);
		// The six points go to player two because Ben was on offense.
		Assert.Equal(6, GameState.instance.getPlayerTwoScore());
		Assert.Equal(0, GameState.instance.getPlayerOneScore());
		Host.Wait(3.1f);
		Camera.main.GetComponent<Offense_GUI>().changeToFieldGoal();
		Host.Wait(0.1f);
		Vector2 b = OffenseTests.BallOnScreen();
		Host.Drag(b.x, b.y, b.x, b.y - 100, 0.2f);
		// The kick ends Ben's turn, so he plans the defense next.
		Game.WaitFor("Defense_scene", 12);
		Host.Wait(0.1f);
		Assert.True(Game.Shows("Ben, you're up!"));
		Host.Tap("Ready!");
		Host.Tap("DONE");
		Game.WaitFor("Offense_scene", 5);
		Host.Wait(0.1f);
		Assert.True(Game.Shows("Ann, you're up!"));
	}
}
