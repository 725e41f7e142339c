/*
 * Tests the Rack-O engine with no window: the accepted player counts, reshuffling, round and game
 * end, scoring, saving and loading, and computer play. Each test builds a Game or Player directly
 * and sets exact racks with InitializeHand to reach a chosen position. Results are checked through
 * events such as OnShuffle, OnRackO and OnGameEnd or through public state.
 */
using System;
using System.IO;
using System.Linq;
using PocketRackO.Engine;
using Xunit;

namespace PocketRackO.Tests
{
	public class GameTests
	{
		/// <summary>
		/// An ordered rack of even cards with no two consecutive numbers.
		/// </summary>
		private static readonly int[] Rising = { 2, 4, 6, 8, 10, 12, 14, 16, 18, 20 };

		[Fact]
		public void AnotherPlayerCountIsRefused()
		{
			// Only two to four players are accepted.
			Assert.Throws<ArgumentOutOfRangeException>(() => new Game(1, GameDifficulty.NORMAL));
			Assert.Throws<ArgumentOutOfRangeException>(() => new Game(5, GameDifficulty.NORMAL));
		}

		[Fact]
		public void AnEmptyDrawPileIsTurnedOverFromTheDiscardPile()
		{
			Game game = new Game(2, GameDifficulty.NORMAL);
			game.StartGame();
			bool shuffled = false;
			// When the draw pile is turned over, one card stays on the discard pile and the rest
			// of the 40-card deck, less the two racks, is back to draw: 40 - 20 - 1 = 19.
			game.OnShuffle += delegate
			{
				shuffled = true;
				Assert.Equal(1, game.DiscardPileCount);
				Assert.Equal(game.Max - 20 - 1, game.DrawPileCount);
			};
			// Each human turn draws and discards at once; the cap of 200 turns lets the test fail
			// instead of hanging if no shuffle comes.
			for(int turn = 0; turn < 200 && !shuffled; turn++)
			{
				if(game.IsEndTurn)
				{
					game.ContinueGame();
					continue;
				}
				game.DrawSelected = true;
				game.DiscardSelected = true;
				game.NextTurn();
			}
			Assert.True(shuffled);
		}

		[Fact]
		public void RackOEndsTheRoundAndScoresEveryPlayer()
		{
			Game game = new Game(2, GameDifficulty.NORMAL);
			game.StartGame();
			game.HumanPlayer.InitializeHand(10, 9, 8, 7, 6, 5, 4, 3, 2, 1);
			// A falling rack is out of order, so the call is refused and the round goes on.
			game.CallRackO(game.HumanPlayer);
			Assert.False(game.IsEndTurn);

			game.HumanPlayer.InitializeHand(1, 2, 3, 4, 5, 6, 7, 8, 9, 20);
			game[1].InitializeHand(5, 9, 30, 1, 2, 3, 4, 6, 7, 8);
			game.CallRackO(game.HumanPlayer);

			Assert.True(game.IsEndTurn);
			Assert.Same(game.HumanPlayer, game.TurnWinPlayer);
			// 10 cards in the run, 25 for the call and 400 for nine consecutive numbers
			Assert.Equal(50 + 25 + 400, game.HumanPlayer.TotalScore);
			// The opponent's rack rises only through 5, 9, 30 before dropping to 1, so three cards
			// at 5 each give 15.
			Assert.Equal(15, game[1].TotalScore);
			// After the round ends, no move is allowed until ContinueGame.
			Assert.Throws<InvalidOperationException>(() => game.MoveSelectedToIndex(0));

			// Continuing keeps the totals, clears the round score and deals new racks.
			game.ContinueGame();
			Assert.False(game.IsEndTurn);
			Assert.Equal(475, game.HumanPlayer.TotalScore);
			Assert.Equal(0, game.HumanPlayer.LastRoundScore);
			Assert.NotEqual(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 20 }, Enumerable.Range(0, 10).Select(i => game.HumanPlayer[i]));
		}

		[Fact]
		public void TheCallersBonusFollowsTheLengthOfTheLongestRun()
		{
			// A 60-card deck, so the last hand may hold 30.
			Player p = new Player(60, GameDifficulty.NORMAL);
			int[][] hands =
			{
				new[] { 1, 2, 5, 7, 9, 11, 13, 15, 17, 19 },
				new[] { 1, 2, 3, 7, 9, 11, 13, 15, 17, 19 },
				new[] { 1, 3, 4, 5, 6, 11, 13, 15, 17, 19 },
				new[] { 1, 3, 5, 7, 9, 10, 11, 12, 13, 19 },
				new[] { 1, 2, 3, 7, 8, 9, 10, 11, 12, 30 },
			};
			// Bonus by longest run: 2 cards give 0, 3 give 50, 4 give 100, 5 give 200, 6 give 400;
			// the fourth hand runs 9 to 13, five cards, for 200.
			int[] bonus = { 0, 50, 100, 200, 400 };
			for(int i = 0; i < hands.Length; i++)
			{
				p.InitializeHand(hands[i]);
				Assert.Equal(50 + 25 + bonus[i], Game.calculateRoundScore(p, p));
				// With no caller only the 50 for ten ordered cards counts, no call or run bonus.
				Assert.Equal(50, Game.calculateRoundScore(p, null));
			}
		}

		[Fact]
		public void AComputerWhoseRackIsInOrderCallsRackOItself()
		{
			Game game = new Game(2, GameDifficulty.EASY);
			game.StartGame();
			// The computer's rack is already in order, so it calls Rack-O on its own turn right
			// after the human draws and discards.
			game[1].InitializeHand(1, 5, 9, 13, 17, 21, 25, 29, 33, 37);
			Player winner = null;
			game.OnRackO += delegate(Player p) { winner = p; };

			game.DrawSelected = true;
			game.DiscardSelected = true;
			game.NextTurn();

			Assert.Same(game[1], winner);
			Assert.True(game.IsEndTurn);
			Assert.Equal(1, game.TurnWinPlayerIndex);
		}

		[Fact]
		public void TheGameEndsWhenATotalReaches500AndTheHighestWins()
		{
			Game game = new Game(3, GameDifficulty.NORMAL);
			game.StartGame();
			Player winner = null;
			game.OnGameEnd += delegate(Player p) { winner = p; };

			game.HumanPlayer.InitializeHand(Rising);
			// After this round's points the total is still short of 500, so no game end fires.
			game.HumanPlayer.TotalScore = 400;
			game.CallRackO(game.HumanPlayer);
			Assert.Null(winner);
			Assert.False(game.IsFinished);

			game.ContinueGame();
			game.HumanPlayer.InitializeHand(Rising);
			game[2].InitializeHand(Rising);
			// Player 2 already has 600, more than the caller's total, so player 2 wins although
			// the human called.
			game[2].TotalScore = 600;
			game.CallRackO(game.HumanPlayer);

			Assert.True(game.IsFinished);
			Assert.Same(game[2], winner);
		}

		[Fact]
		public void ASavedGameIsLoadedAsItWas()
		{
			Game game = new Game(3, GameDifficulty.EASY);
			game.StartGame();
			game.DrawSelected = true;
			game.MoveSelectedToIndex(5);
			game.NextTurn();
			game.HumanPlayer.TotalScore = 120;
			// The pending selection is part of the saved bytes, as the loaded game shows.
			game.DiscardSelected = true;
			byte[] saved = game.Save();

			Game loaded = Game.Load(new MemoryStream(saved));

			Assert.Equal(saved, loaded.Save());
			Assert.Equal(3, loaded.NumPlayers);
			Assert.Equal(120, loaded.HumanPlayer.TotalScore);
			Assert.Equal(game.HumanPlayer[5], loaded.HumanPlayer[5]);
			Assert.Equal(game.DrawPileTop, loaded.DrawPileTop);
			Assert.True(loaded.DiscardSelected);
			Assert.True(loaded.HumanPlayer.IsHuman);
			// The restored selection still works: placing it puts the discard top into slot 0.
			loaded.MoveSelectedToIndex(0);
			Assert.Equal(game.DiscardPileTop, loaded.HumanPlayer[0]);

			// Overwriting byte 4 with 7 makes Load refuse the data.
			saved[4] = 7;
			Assert.Throws<ArgumentOutOfRangeException>(() => Game.Load(new MemoryStream(saved)));
		}

		[Fact]
		public void AnEasyComputerLeavesADrawnCardOutsideItsIntervalsWhereANormalOnePlacesIt()
		{
			int[] hand = { 10, 13, 40, 28, 27, 12, 25, 29, 38, 4 };
			Player easy = new Player(40, GameDifficulty.EASY);
			easy.InitializeHand(hand);
			Player normal = new Player(40, GameDifficulty.NORMAL);
			normal.InitializeHand(hand);

			Assert.Equal(-1, easy.CanPlay(26, false));
			// below the locked 29, not in the top slot above it
			Assert.Equal(6, normal.CanPlay(26, false));
			// With the second argument true the same card is not placed.
			Assert.Equal(-1, normal.CanPlay(26, true));

			IntervalStrategy strategy = new IntervalStrategy(new Memory(40), GameDifficulty.NORMAL);
			strategy.Initialize(hand);
			string before = strategy.ToString();
			// Playing on a clone leaves the original's state, as its ToString shows, unchanged.
			strategy.Clone().Play(26, 6);
			Assert.Equal(before, strategy.ToString());
		}
	}
}
