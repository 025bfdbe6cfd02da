/*
 * Covers the end of the round scene (level 3) and the results scene (level 4) that follows, using
 * RoundTest helpers such as StartRound and Wallet. Tests seed HighScoreManager's static round
 * counter and per-player cash, run game time, and then check GUI text, log output and the loaded
 * level. MatchTests plays three whole rounds through both scenes to show cash carrying over and
 * the return to player select.
 */
using UnityEngine;
using Xunit;

public class RoundTests : RoundTest
{
	/// <summary>
	/// A name with no matching scene object makes GameObject.Find return null, so the lookup
	/// throws.
	/// </summary>
	static string Shown(string name) { return GameObject.Find(name).guiText.text; }

	[Fact]
	public void F12EndsTheRoundSavingTheScoresAndLoadsTheResults()
	{
		StartRound(true, true, 4);
		// The countdown starts at 220 seconds, shown as minutes and seconds.
		Assert.Equal("03:40", Shown("TimeHUD"));
		Run(1);
		Assert.Equal("03:39", Shown("TimeHUD"));
		Wallet(4).myCash = 77;
		Tap(KeyCode.F12);
		Assert.Contains("Cheater! Ending round!", Output);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(77, HighScoreManager.playerFourCash);
	}

	[Fact]
	public void TheRoundEndsWhenTheCountdownRunsOut()
	{
		StartRound(true, false, 2);
		// 61 seconds shows as 01:01; the round ends once about 61 seconds have run out.
		GameObject.Find("TimeHUD").GetComponent<TimerScript_C>().countDownSeconds = 61;
		Run(0.1f);
		Assert.Equal("01:01", Shown("TimeHUD"));
		Run(60.8f);
		Assert.Equal("00:01", Shown("TimeHUD"));
		Wallet(2).myCash = 12;
		Run(0.2f);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(12, HighScoreManager.playerTwoCash);
	}

	[Fact]
	public void ScoresAreRevealedLowestFirstThenTheFirstItemIsAuctioned()
	{
		HighScoreManager.currentRound = 1;
		HighScoreManager.playerOneCash = 30;
		HighScoreManager.playerThreeCash = 10;
		HighScoreManager.playerFourCash = 20;
		Load(4);
		// The lowest score, player three's $10, appears between 1.4 and 1.6 seconds, and each
		// higher score follows about half a second later; player two, with no cash, stays blank.
		Run(1.4f);
		Assert.Equal("", Shown("PlayerThreeResult"));
		Run(0.2f);
		Assert.Equal("Player 3: $10", Shown("PlayerThreeResult"));
		Assert.Equal("", Shown("PlayerFourResult"));
		Run(0.5f);
		Assert.Equal("Player 4: $20", Shown("PlayerFourResult"));
		Assert.Equal("", Shown("PlayerOneResult"));
		Run(0.5f);
		Assert.Equal("Player 1: $30", Shown("PlayerOneResult"));
		Assert.Equal("", Shown("PlayerTwoResult"));
		Run(0.6f);
		Assert.Equal("Now up for auction:", Shown("AuctionTitle"));
		AuctioneerScript auctioneer = Object.FindObjectOfType(typeof(AuctioneerScript)) as AuctioneerScript;
		PricetagScript item = Field<GameObject[]>(auctioneer, "itemsCurrentlyForSale")[0].GetComponent<PricetagScript>();
		Assert.Equal("Opening bid: $" + item.defaultPrice, Shown("AuctionBid"));
		Assert.Equal(item.description, Shown("AuctionItemDescription"));
		Assert.Same(item.myIcon, GameObject.Find("AuctionItemIcon").GetComponent<GUITexture>().texture);
		// No winner is shown before the final round.
		Assert.False(GameObject.Find("WinnersDisplay") != null);
	}

	[Fact]
	public void AfterTheLastRoundTheWinnerIsShownThenTheContinuePrompt()
	{
		HighScoreManager.currentRound = 3;
		HighScoreManager.playerTwoCash = 90;
		HighScoreManager.playerFourCash = 40;
		HighScoreManager.playerTwoPortrait = new Texture { name = "PortraitTwo" };
		Load(4);
		Run(2.6f);
		Assert.Contains("Winner is player two!", Output);
		GameObject display = GameObject.Find("WinnersDisplay");
		Assert.Same(HighScoreManager.playerTwoPortrait, display.GetComponentInChildren<GUITexture>().texture);
		Assert.Equal("", Shown("InstructionText"));
		Run(2.2f);
		Assert.Equal("Continue", Shown("InstructionText"));
		Assert.Equal("ouyaYButton", GameObject.Find("InstructionIcon").GetComponent<GUITexture>().texture.name);
		// After the final round the auction is switched off.
		Assert.False((Object.FindObjectOfType(typeof(AuctioneerScript)) as AuctioneerScript).enabled);
	}

	[Fact]
	public void ATieAtTheTopShowsNoWinner()
	{
		HighScoreManager.currentRound = 3;
		HighScoreManager.playerOneCash = 40;
		HighScoreManager.playerThreeCash = 40;
		Load(4);
		Run(3.8f);
		Assert.Contains("Tied game!", Output);
		Assert.Equal("Player 1: $40", Shown("PlayerOneResult"));
		Assert.Equal("Player 3: $40", Shown("PlayerThreeResult"));
	}
}

public class MatchTests : RoundTest
{
	[Fact]
	public void AThreeRoundMatchCarriesCashOverAndEndsOnTheWinner()
	{
		Load(2);
		Run(0.6f);
		Tap(KeyCode.Return);
		for (int round = 1; round <= 3; round++)
		{
			Assert.Equal(3, Application.loadedLevel);
			Assert.Contains("Round " + round + " of 3.", Output);
			// Cash starts at 50, and each round's added 10 carries into the next: 50, 60, 70,
			// ending at 80.
			Assert.Equal(50 + 10 * (round - 1), Wallet(4).myCash);
			Wallet(4).AddCash(10);
			Tap(KeyCode.F12);
			Assert.Equal(4, Application.loadedLevel);
			// The final round needs longer because the winner is shown before the continue prompt.
			Run(round < 3 ? 2 : 5);
			Tap(round == 2 ? KeyCode.Y : KeyCode.Space);
		}
		Assert.Contains("Winner is player four!", Output);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(80, HighScoreManager.playerFourCash);
	}
}
