/*
 * Exercises the main game window end to end through the FormDriver helpers: menu clicks, taps at
 * table coordinates read from the form's private rectangles, and the options and saved game kept
 * in the registry profile. Several tests open a second window after the first is done to check
 * that a language, difficulty, speed or game left by the first is read back at startup. All of
 * them share one registry key, which is why the constructor wipes it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PocketLib.Forms;
using PocketRackO.Engine;
using Xunit;
using static PocketRackO.Tests.FormDriver;

namespace PocketRackO.Tests
{
	public class FormTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so this runs before every test; the false
		/// argument means no error when the key does not exist yet.
		/// </summary>
		public FormTests()
		{
			ClearRegistry();
		}

		[Fact]
		public void TheNewGameItemsDealForFourThreeOrTwoPlayers()
		{
			RackOMainForm form = new RackOMainForm();
			// Each pair is a menu item name and the player count it should deal; the game is read
			// again after each click on the same window.
			foreach(var deal in new[] { Tuple.Create("miNewClassicGame", 4), Tuple.Create("mi3PlayerGame", 3), Tuple.Create("mi2PlayerGame", 2) })
			{
				Click(form, deal.Item1);
				Game game = Game(form);
				int n = deal.Item2;
				Assert.Equal(n, game.NumPlayers);
				// The deck grows by ten cards a player: 4 players give 60, 3 give 50, 2 give 40.
				Assert.Equal(20 + 10 * n, game.Max);
				Assert.Equal(1, game.DiscardPileCount);
				// Ten cards per rack plus one face-up discard leave the rest to draw, for two
				// players 40 - 20 - 1 = 19.
				Assert.Equal(game.Max - 10 * n - 1, game.DrawPileCount);
				Assert.Equal(0, game.TurnPlayerIndex);
				Assert.True(game.HumanPlayer.IsHuman);
				// Takes all ten slots of every rack; requiring 10 * n distinct values in 1..Max
				// shows no card was dealt twice or out of range.
				var racks = Enumerable.Range(0, n).SelectMany(p => Enumerable.Range(0, 10).Select(i => game[p][i]));
				Assert.Equal(10 * n, racks.Distinct().Count(c => c >= 1 && c <= game.Max));
			}
			Done(form);
		}

		[Fact]
		public void TheHumanPlaysATurnByTappingAPileAndARackSlot()
		{
			RackOMainForm form = new RackOMainForm();
			Click(form, "miSpeed5");
			Click(form, "mi2PlayerGame");
			Game game = Game(form);
			int discardOnPass = -1;
			// Records DiscardPileTop only the first time OnNextRound is raised after a reset to
			// -1, so later raises in the same step do not overwrite it.
			game.OnNextRound += delegate { if(discardOnPass == -1) discardOnPass = game.DiscardPileTop; };
			Rectangle drawPile = Field<Rectangle>(form, "R_DRAW_PILE");
			Rectangle discardPile = Field<Rectangle>(form, "R_DISCARD_PILE");
			Rectangle bottomCard = Field<Rectangle>(form, "R_LAST_PILE_CARD");
			// A point 10 right and 8 below the human rack's origin, which the test expects to hit
			// the top slot, index 9.
			int rackX = Field<int>(form, "PILE_HUMAN_X0") + 10;
			int rackY = Field<int>(form, "PILE_HUMAN_Y0") + 8;

			// draw pile to the top slot
			int draw = game.DrawPileTop;
			int replaced = game.HumanPlayer[9];
			Tap(form, drawPile.X + 10, drawPile.Y + 10);
			Assert.True(game.DrawSelected);
			Tap(form, rackX, rackY);
			Assert.Equal(draw, game.HumanPlayer[9]);
			// The card taken out of slot 9 is the discard seen when the turn passes, and play is
			// back with the human once the tap returns.
			Assert.Equal(replaced, discardOnPass);
			Assert.Equal(0, game.TurnPlayerIndex);

			// discard pile to the bottom card
			int discard = game.DiscardPileTop;
			Tap(form, discardPile.X + 10, discardPile.Y + 10);
			Assert.True(game.DiscardSelected);
			// The rectangle for the last pile card maps to rack index 0, the bottom card.
			Tap(form, bottomCard.X + 10, bottomCard.Y + 10);
			Assert.Equal(discard, game.HumanPlayer[0]);
			Assert.Equal(0, game.TurnPlayerIndex);

			// the drawn card thrown onto the discard pile
			discardOnPass = -1;
			draw = game.DrawPileTop;
			Tap(form, drawPile.X + 10, drawPile.Y + 10);
			// With a drawn card selected, tapping the discard pile throws it away instead of
			// placing it, so that card is the discard seen when the turn passes.
			Tap(form, discardPile.X + 10, discardPile.Y + 10);
			Assert.Equal(draw, discardOnPass);
			Assert.Equal(0, game.TurnPlayerIndex);
			Done(form);
		}

		[Fact]
		public void ALanguageRelabelsTheMenuAndIsKept()
		{
			RackOMainForm form = new RackOMainForm();
			// With no stored language the window starts in Esperanto.
			Assert.True(Item(form, "miEsperanto").Checked);
			Assert.Equal("Menuo", Item(form, "miMenu").Text);

			Click(form, "miEnglish");
			Assert.Equal("Menu", Item(form, "miMenu").Text);
			Assert.Equal("New Classic game", Item(form, "miNewClassicGame").Text);
			Assert.Equal("Animation Speed", Item(form, "miSpeed").Text);
			Assert.Equal("Continue", Item(form, "miNextRound").Text);
			Assert.Equal("1", Item(form, "miSpeed1").Text);
			// Each language's own item keeps its native name whatever language the menu uses.
			Assert.Equal("Русский", Item(form, "miRussian").Text);
			Assert.True(Item(form, "miEnglish").Checked);
			Assert.False(Item(form, "miEsperanto").Checked);
			Done(form);

			// A new window reads the language chosen in the previous one back from the profile.
			form = new RackOMainForm();
			Assert.True(Item(form, "miEnglish").Checked);
			Assert.Equal("Exit", Item(form, "miExit").Text);
			Click(form, "miRussian");
			Assert.Equal("Выход", Item(form, "miExit").Text);
			Assert.Equal("Новая игра", Item(form, "miNewGame").Text);
			Assert.False(Item(form, "miEnglish").Checked);
			Done(form);

			using(var key = OptionsKey())
			{
				// An unknown code in the stored Language value makes the window fall back to
				// Esperanto.
				key.SetValue("Language", "xx");
			}
			form = new RackOMainForm();
			Assert.True(Item(form, "miEsperanto").Checked);
			Assert.Equal("Rulteriro", Item(form, "miExit").Text);
			Done(form);
		}

		[Fact]
		public void DifficultyAndSpeedAreCheckedKeptAndUsed()
		{
			RackOMainForm form = new RackOMainForm();
			// Defaults: speed 3 is checked and the Advanced difficulty is disabled.
			Assert.True(Item(form, "miSpeed3").Checked);
			Assert.False(Item(form, "miDifficultyAdvanced").Enabled);
			Click(form, "miDifficultyNormal");
			Click(form, "miSpeed5");
			Assert.True(Item(form, "miDifficultyNormal").Checked);
			Assert.False(Item(form, "miDifficultyEasy").Checked);
			// Exactly one item under the speed menu is checked, so the speed items act as one
			// choice.
			Assert.Equal(1, Item(form, "miSpeed").MenuItems.Cast<MenuItem>().Count(mi => mi.Checked));
			Done(form);

			form = new RackOMainForm();
			Assert.True(Item(form, "miDifficultyNormal").Checked);
			Assert.True(Item(form, "miSpeed5").Checked);
			Assert.False(Item(form, "miSpeed3").Checked);
			// The private getFlashSleep returns 150 for the stored speed 5.
			Assert.Equal(150, typeof(RackOMainForm).GetMethod("getFlashSleep", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			Click(form, "mi2PlayerGame");
			// The first byte of a saved game is the difficulty, so this shows a new game takes the
			// difficulty checked in the menu.
			Assert.Equal((byte)GameDifficulty.NORMAL, Game(form).Save()[0]);
			Click(form, "miDifficultyEasy");
			// A difficulty change applies to the next game dealt.
			Click(form, "mi2PlayerGame");
			Assert.Equal((byte)GameDifficulty.EASY, Game(form).Save()[0]);
			Done(form);
		}

		[Fact]
		public void AGameLeftByExitComesBackAtTheNextStartUnlessItIsFinished()
		{
			RackOMainForm form = new RackOMainForm();
			form.Show();
			Click(form, "mi3PlayerGame");
			Game game = Game(form);
			// One human move, drawing into slot 4 and passing, so the saved state differs from a
			// fresh deal.
			game.DrawSelected = true;
			game.MoveSelectedToIndex(4);
			game.NextTurn();
			byte[] left = game.Save();
			Click(form, "miExit");
			Assert.True(form.IsDisposed);
			using(var key = OptionsKey())
			{
				// Exiting stores the game's Save bytes as SaveData in the Options key.
				Assert.Equal(left, key.GetValue("SaveData"));
			}
			Done(form);

			form = new RackOMainForm();
			form.Show();
			Assert.Equal(left, Game(form).Save());
			// Sets the private finished flag so exit treats the game as over and removes SaveData.
			typeof(Game).GetField("finished", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Game(form), true);
			Click(form, "miExit");
			using(var key = OptionsKey())
			{
				Assert.Null(key.GetValue("SaveData"));
			}
			Done(form);

			form = new RackOMainForm();
			// With no saved game the window starts with a four-player deal.
			Assert.Equal(4, Game(form).NumPlayers);
			Done(form);
		}

		[Fact]
		public void AtRoundEndATappedPawnShowsThatOpponentsRack()
		{
			RackOMainForm form = new RackOMainForm();
			form.Show();
			Click(form, "mi3PlayerGame");
			Game game = Game(form);
			// An ordered rack lets the human call Rack-O at once, ending the round so pawns can be
			// tapped.
			game.HumanPlayer.InitializeHand(1, 2, 3, 4, 5, 6, 7, 8, 9, 20);
			game.CallRackO(game.HumanPlayer);
			Assert.True(game.IsEndTurn);
			Rectangle[] pawns = Field<Rectangle[]>(form, "R_PAWNS");

			Tap(form, pawns[2].X + 2, pawns[2].Y + 2);
			// Tapping the pawn at index 2 shows opponent 2's rack.
			Assert.Equal(2, Field<int>(form, "showPlayerIndex"));
			// there is no fourth player's pawn to tap
			Tap(form, pawns[3].X + 2, pawns[3].Y + 2);
			Assert.Equal(2, Field<int>(form, "showPlayerIndex"));
			Done(form);
		}

		[Fact]
		public void AboutShowsTheNameAndVersionUntilOK()
		{
			RackOMainForm form = new RackOMainForm();
			form.Show();
			Game game = Game(form);
			string[] shown = null;
			AboutDlgQVGA dialog = null;
			// The click below opens the dialog modally and blocks until it closes, so this Windows
			// Forms timer, whose ticks the dialog's message loop still delivers, reads the labels
			// and presses OK from inside it.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				dialog = Application.OpenForms.OfType<AboutDlgQVGA>().FirstOrDefault();
				if(dialog != null && dialog.Visible)
				{
					timer.Stop();
					shown = dialog.Controls.OfType<Label>().Select(l => l.Text).ToArray();
					dialog.Controls.OfType<Button>().Single().PerformClick();
				}
			};
			timer.Start();
			Click(form, "miAbout");

			Assert.Equal(new[] { "Pocket Rack-O", "1.0 (QVGA)" }, shown);
			Assert.True(dialog.IsDisposed);
			// Showing About leaves the current game object in place rather than dealing a new one.
			Assert.Same(game, Game(form));
			Done(form);
		}
	}
}
