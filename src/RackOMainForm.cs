/*
 * Windows Forms front end for a Rack-O card game. It draws every rack, pawn, score and pile from
 * regions of one embedded sprite sheet through an off-screen back buffer, and turns mouse clicks
 * and menu picks into calls on the engine's Game object. Game events come back into handlers that
 * repaint synchronously, block the UI thread briefly to flash the changed card, and then discard
 * any clicks queued during the pause. Layout fields are recomputed from the client size on every
 * resize, so portrait and landscape screens get different positions. The game is written to the
 * registry when the form closes and restored at startup, while options live in a Profile that
 * every menu change re-applies and saves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PocketRackO.Engine;

namespace PocketRackO
{
	public class RackOMainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Registry value name, under the profile's save key, that holds the serialized game bytes.
        /// </summary>
        private const string GAME_SAVE_KEY = "SaveData";

        /// <summary>
        /// Size of one card face as drawn inside a rack; the full card sprite copied from the sheet
        /// (CARD_IMAGE_W/H) is 6 pixels larger each way.
        /// </summary>
        private const int CARD_W = 83;
        private const int CARD_H = 50;

        private const int CARD_IMAGE_W = 89;
        private const int CARD_IMAGE_H = 56;

        /// <summary>
        /// Vertical step between overlapping cards in a rack; nine steps (126 pixels) reach the
        /// fully visible bottom card.
        /// </summary>
        private const int CARD_PILE_DH = 14;

        private const int DIGIT_H = 11;

        /// <summary>
        /// Sheet rows holding the digit glyphs: the first for left-hand card numbers, the second,
        /// indexed in reverse digit order by DrawRNumber, for lower-right numbers.
        /// </summary>
        private const int DIGITS_Y = 206;
        private const int DIGITS_R_Y = 222;

        private const int CARD_DIGIT_X_MIN = 3;
        /// <summary>
        /// Rightmost start for a left-hand card number: 83 - 10 - 10 - 3 = 60, which leaves room
        /// inside the card for two digits of the widest glyph width, 10.
        /// </summary>
        private readonly int CARD_DIGIT_X_MAX = CARD_W - digits_w[6] - digits_w[0] - CARD_DIGIT_X_MIN;

        private const int CARD_BACK_X = 16;
        private const int CARD_BACK_Y = 247;
        private const int CARD_FORE_X = 106;
        private const int CARD_FORE_Y = 247;
        private const int CARD_SELECTED_FORE_X = 106;
        private const int CARD_SELECTED_FORE_Y = 306;

        /// <summary>
        /// Left edge of each digit 0 to 9 in the first glyph row of the sheet.
        /// </summary>
        private static readonly int[] digits_x = { 3, 13, 20, 29, 38, 49, 58, 68, 77, 87 };
        /// <summary>
        /// Left edges in the second glyph row, looked up as 9 - digit by DrawRNumber.
        /// </summary>
        private static readonly int[] digits_r_x = { 3, 13, 23, 32, 42, 51, 62, 71, 80, 87 };
        /// <summary>
        /// Glyph width per digit, shared by both rows.
        /// </summary>
        private static readonly int[] digits_w = { 10, 7, 9, 9, 11, 9, 10, 9, 10, 10 };

        /// <summary>
        /// Pixels a card number moves across the card per unit of its value; set from game.Max
        /// whenever listeners are attached to a game.
        /// </summary>
        private double NUMBER_SHIFT;

        /// <summary>
        /// These layout positions are recomputed by InitializeConstants for the current client size
        /// and hold no useful value until it has run.
        /// </summary>
        private int NUMBERS_HUMAN_X0;
        private int NUMBERS_HUMAN_Y0;

        private int PAWN_HUMAN_X0;
        private int PAWN_HUMAN_Y0;

        private int PAWN_COMP_X0;
        private int PAWN_COMP_Y0;

        private int PILE_HUMAN_X0;
        private int PILE_HUMAN_Y0;

        private int PILE_COMP_X0;
        private int PILE_COMP_Y0;

        private int CARD_DRAW_PILE_X;
        private int CARD_DRAW_PILE_Y;

        private int CARD_DISCARD_PILE_X;
        private int CARD_DISCARD_PILE_Y;

        private int RACKO_BUTTON_X;
        private int RACKO_BUTTON_Y;

        private int RACKO_MESSAGE_X;
        private int RACKO_MESSAGE_Y;

        /// <summary>
        /// Source rectangles in tableBitmap: plain face, card back, and the face used for a
        /// selected pile card.
        /// </summary>
        private readonly Rectangle R_CARD_FORE = new Rectangle(CARD_FORE_X, CARD_FORE_Y, CARD_IMAGE_W, CARD_IMAGE_H);
        private readonly Rectangle R_CARD_BACK = new Rectangle(CARD_BACK_X, CARD_BACK_Y, CARD_IMAGE_W, CARD_IMAGE_H);
        private readonly Rectangle R_SELECTED_CARD_FORE = new Rectangle(CARD_SELECTED_FORE_X, CARD_SELECTED_FORE_Y, CARD_IMAGE_W, CARD_IMAGE_H);

        /// <summary>
        /// Hit and invalidation areas that depend on the layout, set in InitializeConstants.
        /// </summary>
        private Rectangle R_LAST_PILE_CARD;
        private Rectangle R_DRAW_PILE;
        private Rectangle R_DISCARD_PILE;

        /// <summary>
        /// Pawn sprites in the sheet, normal and highlighted, for the human and for opponents.
        /// </summary>
        private readonly Rectangle R_HUMAN_PAWN = new Rectangle(103, 201, PAWN_W, PAWN_H);
        private readonly Rectangle R_HUMAN_PAWN_SELECTED = new Rectangle(118, 201, PAWN_W, PAWN_H);

        private readonly Rectangle R_COMP_PAWN = new Rectangle(133, 201, PAWN_W, PAWN_H);
        private readonly Rectangle R_COMP_PAWN_SELECTED = new Rectangle(149, 201, PAWN_W, PAWN_H);

        private readonly Rectangle R_HIGHLIGHTED_FORE_SINGLE = new Rectangle(180, 113, CARD_IMAGE_W, CARD_IMAGE_H);

        /// <summary>
        /// Highlight strips for a rack. Top and middle strips are 19 pixels high (one card step
        /// plus 5) so they also cover the edge of the card below, and the bottom one is a whole
        /// card; the BACK set is drawn over opponents' face-down racks.
        /// </summary>
        private readonly Rectangle R_HIGHLIGHTED_FORE_TOP = new Rectangle(183, 4, CARD_W, CARD_PILE_DH + 5);
        private readonly Rectangle R_HIGHLIGHTED_FORE_MIDDLE = new Rectangle(183, 32, CARD_W, CARD_PILE_DH + 5);
        private readonly Rectangle R_HIGHLIGHTED_FORE_BOTTOM = new Rectangle(183, 60, CARD_W, CARD_H);

        private readonly Rectangle R_HIGHLIGHTED_BACK_TOP = new Rectangle(272, 4, CARD_W, CARD_PILE_DH + 5);
        private readonly Rectangle R_HIGHLIGHTED_BACK_MIDDLE = new Rectangle(272, 32, CARD_W, CARD_PILE_DH + 5);
        private readonly Rectangle R_HIGHLIGHTED_BACK_BOTTOM = new Rectangle(272, 60, CARD_W, CARD_H);

        /// <summary>
        /// Strips used by DrawTable at a round end: _2 marks counted cards, _3 marks cards inside
        /// the interval DrawTable receives; MIDDLE_LAST shares FORE_MIDDLE's origin but is one step
        /// high.
        /// </summary>
        private readonly Rectangle R_HIGHLIGHTED_FORE_TOP_2 = new Rectangle(272, 116, CARD_W, CARD_PILE_DH);
        private readonly Rectangle R_HIGHLIGHTED_FORE_MIDDLE_2 = new Rectangle(272, 130, CARD_W, CARD_PILE_DH);
        private readonly Rectangle R_HIGHLIGHTED_FORE_BOTTOM_2 = new Rectangle(272, 144, CARD_W, CARD_H);
        private readonly Rectangle R_HIGHLIGHTED_FORE_MIDDLE_LAST = new Rectangle(183, 32, CARD_W, CARD_PILE_DH);

        private readonly Rectangle R_HIGHLIGHTED_FORE_TOP_3 = new Rectangle(272, 200, CARD_W, CARD_PILE_DH);
        private readonly Rectangle R_HIGHLIGHTED_FORE_MIDDLE_3 = new Rectangle(272, 214, CARD_W, CARD_PILE_DH);
        private readonly Rectangle R_HIGHLIGHTED_FORE_BOTTOM_3 = new Rectangle(272, 228, CARD_W, CARD_H);

        /// <summary>
        /// Indexed by seat, 0 being the human and 1 to 3 opponents: pawn area, total-score line and
        /// last-round-score line beneath it.
        /// </summary>
        private readonly Rectangle[] R_PAWNS = new Rectangle[4];
        private readonly Rectangle[] R_PAWNS_SCORE = new Rectangle[4];
        private readonly Rectangle[] R_PAWNS_LAST_SCORE = new Rectangle[4];

        /// <summary>
        /// Whole rack image in the sheet: the region at the origin is the face-down version, the
        /// one 90 pixels to its right the face-up version.
        /// </summary>
        private const int PILE_10_R_X0 = 0;
        private const int PILE_10_R_Y0 = 0;
        private const int PILE_10_X0 = 90;
        private const int PILE_10_Y0 = 0;
        private const int PILE_10_W = 90;
        private const int PILE_10_H = 184;

        /// <summary>
        /// Rack-O button sprites; the disabled and enabled states sit one above the other in the
        /// sheet.
        /// </summary>
        private readonly Rectangle R_RACKO_BUTTON_DISABLED = new Rectangle(RACKO_BUTTON_DISABLED_X0, RACKO_BUTTON_DISABLED_Y0, RACKO_BUTTON_W, RACKO_BUTTON_H);
        private readonly Rectangle R_RACKO_BUTTON_ENABLED = new Rectangle(RACKO_BUTTON_ENABLED_X0, RACKO_BUTTON_ENABLED_Y0, RACKO_BUTTON_W, RACKO_BUTTON_H);

        private const int PAWN_W = 15;
        private const int PAWN_H = 28;

        private const int RACKO_BUTTON_DISABLED_X0 = 182;
        private const int RACKO_BUTTON_DISABLED_Y0 = 190;

        private const int RACKO_BUTTON_ENABLED_X0 = 182;
        private const int RACKO_BUTTON_ENABLED_Y0 = 209;
        private const int RACKO_BUTTON_W = 61;
        private const int RACKO_BUTTON_H = 18;

        /// <summary>
        /// Message sprite in portrait and landscape form; InitializeConstants copies one of them
        /// into R_RACKO_MESSAGE.
        /// </summary>
        private readonly Rectangle R_RACKO_MESSAGE_PORTRAIT = new Rectangle(18, 370, 173, 50);
        private readonly Rectangle R_RACKO_MESSAGE_LANDSCAPE = new Rectangle(204, 250, 50, 173);
        private Rectangle R_RACKO_MESSAGE;
        private Rectangle R_RACKO_BUTTON;

		/// <summary>
		/// Sprite sheet loaded from the embedded resource; every image on the table is cut from it.
		/// </summary>
		private Bitmap tableBitmap;

        /// <summary>
        /// Color key that makes magenta pixels transparent when digits are drawn over cards.
        /// </summary>
        private readonly System.Drawing.Imaging.ImageAttributes margentaTransparent = new System.Drawing.Imaging.ImageAttributes();
        private readonly StringFormat stringFormatCenter = new StringFormat();

        /// <summary>
        /// Opponent seat whose rack is shown face up, or -1 for none; DrawCompTable treats any
        /// value above 0 as that seat.
        /// </summary>
        private int showPlayerIndex = -1;

        private Game game;

        /// <summary>
        /// Off-screen bitmap the size of the client area, recreated on every resize.
        /// </summary>
        private Bitmap backBuffer;
        /// <summary>
        /// Flash state read by the drawing code while FlashDiscard and FlashCard animate; a flash
        /// index is a display row (0 at the top), and -1 means nothing is flashing.
        /// </summary>
        private bool flashDiscard = false;
        private int humanFlashCardIndex = -1;
        private int computerFlashCardIndex = -1;

        /// <summary>
        /// Set by game_OnGameEnd so that player's total is drawn in orange; cleared whenever
        /// listeners are attached to a game.
        /// </summary>
        private Player winPlayer = null;

        private readonly Font smallFont = new Font(FontFamily.GenericSerif, 5.0f, FontStyle.Regular);

        /// <summary>
        /// Pause after a pile change, in ms, indexed by animation speed minus one, so the speed
        /// must be 1 to 5.
        /// </summary>
        private readonly int[] selectSleepMs = {1000, 700, 500, 300, 200};

        private Profile profile;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem miMenu;
        private System.Windows.Forms.MenuItem miExit;
        private System.Windows.Forms.MenuItem miNewClassicGame;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem miNextRound;
        private System.Windows.Forms.MenuItem miNewGame;
        private System.Windows.Forms.MenuItem mi4PlayerGame;
        private System.Windows.Forms.MenuItem mi3PlayerGame;
        private System.Windows.Forms.MenuItem mi2PlayerGame;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem miLanguage;
        private System.Windows.Forms.MenuItem miEnglish;
        private System.Windows.Forms.MenuItem miEsperanto;
        private System.Windows.Forms.MenuItem miRussian;
        private System.Windows.Forms.MenuItem miOptions;
        private System.Windows.Forms.MenuItem miDifficulty;
        private System.Windows.Forms.MenuItem miDifficultyEasy;
        private System.Windows.Forms.MenuItem miDifficultyNormal;
        private System.Windows.Forms.MenuItem miDifficultyAdvanced;
        private System.Windows.Forms.MenuItem miSpeed;
        private System.Windows.Forms.MenuItem miAbout;
        private System.Windows.Forms.MenuItem miSpeed1;
        private System.Windows.Forms.MenuItem miSpeed2;
        private System.Windows.Forms.MenuItem miSpeed3;
        private System.Windows.Forms.MenuItem miSpeed4;
        private System.Windows.Forms.MenuItem miSpeed5;
		#region Construction and Disposing
		/// <summary>
		/// Order matters: the profile must be loaded before it is applied and before the language
		/// is set, and the game is loaded before the language because Localize reads it to label
		/// the next-round item.
		/// </summary>
		public RackOMainForm()
		{
            //
            // Required for Windows Form Designer support
            //
			InitializeComponent();
            MyInitializeComponent();
            LoadProfile();
            ApplyProfile();
            LoadGame();
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Recomputes every layout position from ClientSize. The human rack sits at the left, and
        /// the opponent rack mirrors it at the right edge. Portrait puts the draw and discard piles
        /// side by side below the racks, and landscape stacks them between the racks. For a
        /// 240-wide client the human rack is at x 21, its labels at 113, and the opponent rack at
        /// 240 - 3 - 15 - 89 - 3 = 130.
        /// </summary>
        protected void InitializeConstants()
        {
            NUMBERS_HUMAN_X0 = 4;
            NUMBERS_HUMAN_Y0 = 4;

            PAWN_COMP_X0 = 10;
            PAWN_COMP_Y0 = 10;

            PILE_COMP_X0 = 120;
            PILE_COMP_Y0 = 10;

            CARD_DRAW_PILE_X = 20;
            CARD_DRAW_PILE_Y = 208;

            CARD_DISCARD_PILE_X = 120;
            CARD_DISCARD_PILE_Y = 200;

            RACKO_BUTTON_X = 120;
            RACKO_BUTTON_Y = RACKO_BUTTON_DISABLED_Y0;

            PAWN_HUMAN_X0 = 3;
            PAWN_HUMAN_Y0 = 13;

            PILE_HUMAN_X0 = PAWN_HUMAN_X0 + PAWN_W + 3;
            PILE_HUMAN_Y0 = 5;

            NUMBERS_HUMAN_X0 = PILE_HUMAN_X0 + CARD_IMAGE_W + 3;
            NUMBERS_HUMAN_Y0 = PAWN_HUMAN_Y0;

            // In landscape the racks move up to fit the shorter height.
            if (ClientSize.Width > ClientSize.Height)
            {
                PAWN_HUMAN_Y0 = 5;
                PILE_HUMAN_Y0 = 2;
            }

            PILE_COMP_X0 = ClientSize.Width - PAWN_HUMAN_X0 - PAWN_W - CARD_IMAGE_W - 3;
            PILE_COMP_Y0 = PILE_HUMAN_Y0;

            PAWN_COMP_X0 = ClientSize.Width - PAWN_HUMAN_X0 - PAWN_W;
            PAWN_COMP_Y0 = PAWN_HUMAN_Y0;

            if (ClientSize.Height > ClientSize.Width)
            {
                // Portrait: the piles are centered with a gap; for width 240 the draw pile starts
                // at 24 and the discard pile at 129.
                CARD_DRAW_PILE_X = (ClientSize.Width/2) - 7 - (CARD_IMAGE_W);
                CARD_DISCARD_PILE_X = (ClientSize.Width/2) + 9;
                CARD_DISCARD_PILE_Y = CARD_DRAW_PILE_Y;

                RACKO_BUTTON_X = PILE_HUMAN_X0 + (CARD_PILE_DH);
                RACKO_BUTTON_Y = RACKO_BUTTON_DISABLED_Y0;
                R_RACKO_BUTTON = new Rectangle(RACKO_BUTTON_X, RACKO_BUTTON_Y, RACKO_BUTTON_W, RACKO_BUTTON_H);

                // Bottom card of the human rack, below nine overlapping steps, used as its click
                // target.
                R_LAST_PILE_CARD = new Rectangle(PILE_HUMAN_X0 + 3, PILE_HUMAN_Y0 + 3 + CARD_PILE_DH*9, CARD_W, CARD_H);
                R_DRAW_PILE = new Rectangle(CARD_DRAW_PILE_X, CARD_DRAW_PILE_Y, CARD_IMAGE_W, CARD_IMAGE_H);
                R_DISCARD_PILE = new Rectangle(CARD_DISCARD_PILE_X, CARD_DISCARD_PILE_Y, CARD_IMAGE_W, CARD_IMAGE_H);

                R_RACKO_MESSAGE = R_RACKO_MESSAGE_PORTRAIT;
            }
            else
            {
                // Landscape: the piles touch the left side of the opponent rack, discard below
                // draw, with the button centered under them.
                CARD_DRAW_PILE_X = PILE_COMP_X0 - CARD_IMAGE_W + 1;
                CARD_DRAW_PILE_Y = 5;
                CARD_DISCARD_PILE_X = CARD_DRAW_PILE_X;
                CARD_DISCARD_PILE_Y = CARD_DRAW_PILE_Y + 3 + CARD_IMAGE_H;

                RACKO_BUTTON_X = (ClientSize.Width/2) - (RACKO_BUTTON_W/2);
                RACKO_BUTTON_Y = CARD_DISCARD_PILE_Y + CARD_IMAGE_H + 5;
                R_RACKO_BUTTON = new Rectangle(RACKO_BUTTON_X, RACKO_BUTTON_Y, RACKO_BUTTON_W, RACKO_BUTTON_H);

                R_LAST_PILE_CARD = new Rectangle(PILE_HUMAN_X0 + 3, PILE_HUMAN_Y0 + 3 + CARD_PILE_DH * 9, CARD_W, CARD_H);
                R_DRAW_PILE = new Rectangle(CARD_DRAW_PILE_X, CARD_DRAW_PILE_Y, CARD_IMAGE_W, CARD_IMAGE_H);
                R_DISCARD_PILE = new Rectangle(CARD_DISCARD_PILE_X, CARD_DISCARD_PILE_Y, CARD_IMAGE_W, CARD_IMAGE_H);

                R_RACKO_MESSAGE = R_RACKO_MESSAGE_LANDSCAPE;
                NUMBERS_HUMAN_X0 -= 2;
            }

            // The message is centered horizontally and aligned with the top of the draw pile.
            RACKO_MESSAGE_X = (ClientSize.Width/2) - (R_RACKO_MESSAGE.Width/2);
            RACKO_MESSAGE_Y = R_DRAW_PILE.Y;

            if (ClientSize.Width > ClientSize.Height)
            {
                RACKO_MESSAGE_X += 3;
            }

            R_PAWNS[0] = new Rectangle(PAWN_HUMAN_X0, PAWN_HUMAN_Y0, PAWN_W, PAWN_H);
            for (int i = 0; i < 3; i++)
            {
                // Opponent pawns are stacked down the right edge, 61 pixels apart.
                R_PAWNS[i + 1] = new Rectangle(PAWN_COMP_X0, PAWN_COMP_Y0 + (i*61), PAWN_W, PAWN_H);
            }

            // Score lines sit just below each pawn, the last-round line one digit height lower.
            for (int i = 0; i < 4; i++)
            {
                R_PAWNS_SCORE[i] = new Rectangle(R_PAWNS[i].X - 3, R_PAWNS[i].Y + PAWN_H + 1, 21, 10);
                R_PAWNS_LAST_SCORE[i] = new Rectangle(R_PAWNS[i].X - 3, R_PAWNS[i].Y + PAWN_H + DIGIT_H, 21, 10);
            }
        }

	    /// <summary>
	    /// Both the layout and the back buffer depend on client size, so both are rebuilt here;
	    /// OnPaint draws into this buffer.
	    /// </summary>
	    protected override void OnResize(EventArgs e)
	    {
            InitializeConstants();
            InitializeGraphics();
	    }

        /// <summary>
        /// Disposes the old buffer before making one at the current size.
        /// </summary>
        private void InitializeGraphics()
        {
            if (backBuffer != null)
            {
                backBuffer.Dispose();
                backBuffer = null;
            }
            backBuffer = new Bitmap(ClientSize.Width, ClientSize.Height);
        }

        /// <summary>
        /// Writes the serialized game under the profile key. A finished game throws straight into
        /// the catch, so its stored value is removed, as is the value for any game whose save
        /// fails; the next start then begins a fresh game.
        /// </summary>
        private void SaveGame()
        {
            try
            {
                if (game.IsFinished)
                {
                    throw new Exception();
                }
                var data = game.Save();
                using (var subKey = profile.Root.CreateSubKey(profile.SaveKeyName))
                {
                    subKey.SetValue(GAME_SAVE_KEY, data, RegistryValueKind.Binary);
                }
            } catch (Exception)
            {
                // Opened writable; DeleteValue with false ignores a value that is not there.
                using (var subKey = profile.Root.OpenSubKey(profile.SaveKeyName, true))
                {
                    if (subKey != null)
                    {
                        subKey.DeleteValue(GAME_SAVE_KEY, false);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the saved game. When there is no data or loading throws, it starts a new
        /// four-player game instead.
        /// </summary>
        private void LoadGame()
        {
            byte[] data;
            using (var subKey = profile.Root.OpenSubKey(profile.SaveKeyName))
            {
                data = (byte[]) subKey.GetValue(GAME_SAVE_KEY, null);
            }

            if (data != null)
            {
                try
                {
                    var stream = new MemoryStream(data);
                    game = Game.Load(stream);
                    // Shows the round winner's rack, or seat 1 when the human won the round, since
                    // the human rack is always on screen.
                    showPlayerIndex = game.TurnWinPlayerIndex;
                    if (game.IsEndTurn && game.TurnWinPlayer.IsHuman)
                    {
                        showPlayerIndex = 1;
                    }
                    // The next-round item is live only while the round has ended or IsRacko holds,
                    // matching what game_OnRackO sets.
                    miNextRound.Enabled = game.IsEndTurn || game.IsRacko;
                    // A loaded game also needs its event handlers and the number scale
                    // NUMBER_SHIFT, just as a new game does.
                    InitializeGameListeners();
                    return;
                }
                catch
                {
                }
            }

            NewGame();
        }

        ~RackOMainForm()
        {
            SaveGame();
        }

	    /// <summary>
	    /// Applies the profile's locale to the form's texts, then labels the next-round item Next
	    /// at a round end and Continue otherwise, because that item does both jobs.
	    /// </summary>
	    private void Localize()
	    {
	        var locale = profile.Locale;

            PocketLib.Localization.FormLocalizator.LocalizeForm(this, locale);

            if (game != null && game.IsEndTurn)
            {
                miNextRound.Text = locale["miNextRound_Next"];
            }
            else
            {
                miNextRound.Text = locale["miNextRound_Continue"];
            }
	    }

        private void LoadProfile()
        {
            profile = new Profile();
            profile.Load();
        }

	    /// <summary>
	    /// Syncs the menu checks with the options and normalizes them: any language other than ru
	    /// or en becomes eo, any unknown difficulty becomes NORMAL, and the result is saved. Every
	    /// option handler calls this after changing a value.
	    /// </summary>
	    private void ApplyProfile()
	    {
	        var options = profile.Options;

            if ("ru".Equals(options.Language))
	        {
	            miRussian.Checked = true;
	            miEnglish.Checked = false;
	            miEsperanto.Checked = false;
	        }
            else if ("en".Equals(options.Language))
	        {
                miRussian.Checked = false;
                miEnglish.Checked = true;
                miEsperanto.Checked = false;
            }
            else
            {
                options.Language = "eo";
                miRussian.Checked = false;
                miEnglish.Checked = false;
                miEsperanto.Checked = true;
            }

            // Speed items are matched by their text, which is the speed number itself.
            foreach (MenuItem miMenuItem in miSpeed.MenuItems)
            {
                miMenuItem.Checked = miMenuItem.Text.Equals(options.AnimationSpeed.ToString());
            }

	        switch (options.Difficulty)
	        {
                case GameDifficulty.EASY:
	                miDifficultyEasy.Checked = true;
	                miDifficultyNormal.Checked = false;
	                miDifficultyAdvanced.Checked = false;
	                break;
                case GameDifficulty.ADVANCED:
	                miDifficultyEasy.Checked = false;
	                miDifficultyNormal.Checked = false;
	                miDifficultyAdvanced.Checked = true;
	                break;
                default:
                case GameDifficulty.NORMAL:
                    options.Difficulty = GameDifficulty.NORMAL;
                    miDifficultyEasy.Checked = false;
                    miDifficultyNormal.Checked = true;
                    miDifficultyAdvanced.Checked = false;
                    break;
	        }

            profile.Save();
	    }

        /// <summary>
        /// Sets up the drawing helpers and loads the sprite sheet that all painting reads from.
        /// </summary>
        protected void MyInitializeComponent()
        {
            margentaTransparent.SetColorKey(Color.Magenta, Color.Magenta);

            stringFormatCenter.Alignment = StringAlignment.Center;
            stringFormatCenter.LineAlignment = StringAlignment.Center;

            var tableStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PocketRackO.images.table.png");
            tableBitmap = new Bitmap(tableStream);
        }
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.miMenu = new System.Windows.Forms.MenuItem();
            this.miNewClassicGame = new System.Windows.Forms.MenuItem();
            this.miNewGame = new System.Windows.Forms.MenuItem();
            this.mi4PlayerGame = new System.Windows.Forms.MenuItem();
            this.mi3PlayerGame = new System.Windows.Forms.MenuItem();
            this.mi2PlayerGame = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.miLanguage = new System.Windows.Forms.MenuItem();
            this.miEnglish = new System.Windows.Forms.MenuItem();
            this.miEsperanto = new System.Windows.Forms.MenuItem();
            this.miRussian = new System.Windows.Forms.MenuItem();
            this.miOptions = new System.Windows.Forms.MenuItem();
            this.miDifficulty = new System.Windows.Forms.MenuItem();
            this.miDifficultyEasy = new System.Windows.Forms.MenuItem();
            this.miDifficultyNormal = new System.Windows.Forms.MenuItem();
            this.miDifficultyAdvanced = new System.Windows.Forms.MenuItem();
            this.miSpeed = new System.Windows.Forms.MenuItem();
            this.miSpeed1 = new System.Windows.Forms.MenuItem();
            this.miSpeed2 = new System.Windows.Forms.MenuItem();
            this.miSpeed3 = new System.Windows.Forms.MenuItem();
            this.miSpeed4 = new System.Windows.Forms.MenuItem();
            this.miSpeed5 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miAbout = new System.Windows.Forms.MenuItem();
            this.miExit = new System.Windows.Forms.MenuItem();
            this.miNextRound = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.miMenu);
            this.mainMenu1.MenuItems.Add(this.miNextRound);
            // 
            // miMenu
            // 
            this.miMenu.MenuItems.Add(this.miNewClassicGame);
            this.miMenu.MenuItems.Add(this.miNewGame);
            this.miMenu.MenuItems.Add(this.menuItem8);
            this.miMenu.MenuItems.Add(this.miLanguage);
            this.miMenu.MenuItems.Add(this.miOptions);
            this.miMenu.MenuItems.Add(this.menuItem3);
            this.miMenu.MenuItems.Add(this.miAbout);
            this.miMenu.MenuItems.Add(this.miExit);
            this.miMenu.Text = "Menu";
            // 
            // miNewClassicGame
            // 
            this.miNewClassicGame.Text = "Classic Game";
            this.miNewClassicGame.Click += new System.EventHandler(this.miNewClassicGame_Click);
            // 
            // miNewGame
            // 
            this.miNewGame.MenuItems.Add(this.mi4PlayerGame);
            this.miNewGame.MenuItems.Add(this.mi3PlayerGame);
            this.miNewGame.MenuItems.Add(this.mi2PlayerGame);
            this.miNewGame.Text = "New Game";
            // 
            // mi4PlayerGame
            // 
            this.mi4PlayerGame.Text = "4-player Game";
            this.mi4PlayerGame.Click += new System.EventHandler(this.mi4PlayerGame_Click);
            // 
            // mi3PlayerGame
            // 
            this.mi3PlayerGame.Text = "3-player Game";
            this.mi3PlayerGame.Click += new System.EventHandler(this.mi3PlayerGame_Click);
            // 
            // mi2PlayerGame
            // 
            this.mi2PlayerGame.Text = "2-player Game";
            this.mi2PlayerGame.Click += new System.EventHandler(this.mi2PlayerGame_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Text = "-";
            // 
            // miLanguage
            // 
            this.miLanguage.MenuItems.Add(this.miEnglish);
            this.miLanguage.MenuItems.Add(this.miEsperanto);
            this.miLanguage.MenuItems.Add(this.miRussian);
            this.miLanguage.Text = "Language";
            // 
            // miEnglish
            // 
            this.miEnglish.Text = "English";
            this.miEnglish.Click += new System.EventHandler(this.miEnglish_Click);
            // 
            // miEsperanto
            // 
            this.miEsperanto.Text = "Esperanto";
            this.miEsperanto.Click += new System.EventHandler(this.miEsperanto_Click);
            // 
            // miRussian
            // 
            this.miRussian.Text = "Русский";
            this.miRussian.Click += new System.EventHandler(this.miRussian_Click);
            // 
            // miOptions
            // 
            this.miOptions.MenuItems.Add(this.miDifficulty);
            this.miOptions.MenuItems.Add(this.miSpeed);
            this.miOptions.Text = "Options";
            // 
            // miDifficulty
            // 
            this.miDifficulty.MenuItems.Add(this.miDifficultyEasy);
            this.miDifficulty.MenuItems.Add(this.miDifficultyNormal);
            this.miDifficulty.MenuItems.Add(this.miDifficultyAdvanced);
            this.miDifficulty.Text = "Difficulty";
            // 
            // miDifficultyEasy
            // 
            this.miDifficultyEasy.Text = "Easy";
            this.miDifficultyEasy.Click += new System.EventHandler(this.miDifficultyEasy_Click);
            // 
            // miDifficultyNormal
            // 
            this.miDifficultyNormal.Text = "Normal";
            this.miDifficultyNormal.Click += new System.EventHandler(this.miDifficultyNormal_Click);
            // 
            // miDifficultyAdvanced
            // 
            this.miDifficultyAdvanced.Enabled = false;
            this.miDifficultyAdvanced.Text = "Advanced";
            this.miDifficultyAdvanced.Click += new System.EventHandler(this.miDifficultyAdvanced_Click);
            // 
            // miSpeed
            // 
            this.miSpeed.MenuItems.Add(this.miSpeed1);
            this.miSpeed.MenuItems.Add(this.miSpeed2);
            this.miSpeed.MenuItems.Add(this.miSpeed3);
            this.miSpeed.MenuItems.Add(this.miSpeed4);
            this.miSpeed.MenuItems.Add(this.miSpeed5);
            this.miSpeed.Text = "Speed";
            // 
            // miSpeed1
            // 
            this.miSpeed1.Text = "1";
            this.miSpeed1.Click += new System.EventHandler(this.miSpeed_Click);
            // 
            // miSpeed2
            // 
            this.miSpeed2.Text = "2";
            this.miSpeed2.Click += new System.EventHandler(this.miSpeed_Click);
            // 
            // miSpeed3
            // 
            this.miSpeed3.Text = "3";
            this.miSpeed3.Click += new System.EventHandler(this.miSpeed_Click);
            // 
            // miSpeed4
            // 
            this.miSpeed4.Text = "4";
            this.miSpeed4.Click += new System.EventHandler(this.miSpeed_Click);
            // 
            // miSpeed5
            // 
            this.miSpeed5.Text = "5";
            this.miSpeed5.Click += new System.EventHandler(this.miSpeed_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // miAbout
            // 
            this.miAbout.Text = "About";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // miExit
            // 
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miNextRound
            // 
            this.miNextRound.Enabled = false;
            this.miNextRound.Text = "Continue";
            this.miNextRound.Click += new System.EventHandler(this.miNextRound_Click);
            // 
            // RackOMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(25, 123, 48);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.Menu = this.mainMenu1;
            this.Name = "RackOMainForm";
            this.Text = "Pocket Pack-O";
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RackOMainForm_MouseUp);
            this.Closed += new System.EventHandler(this.RackOMainForm_Closed);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RackOMainForm_MouseDown);
            this.ResumeLayout(false);
		}
		#endregion

		#region Form Events
		#region Painting
        /// <summary>
        /// Left empty: OnPaint clears and repaints the whole area through the back buffer, so
        /// erasing first would only add flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Draws into the back buffer, then copies it to the screen in one step.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
            using (Graphics g = Graphics.FromImage(backBuffer))
            {
                g.Clear(BackColor);
                OnPaint(g);
                e.Graphics.DrawImage(backBuffer, 0, 0);
            }
		}

		/// <summary>
		/// Racks and pawns are always drawn; at a round end the message replaces the button and the
		/// piles.
		/// </summary>
		protected void OnPaint(Graphics g)
		{
            DrawHumanTable(g);
            DrawCompTable(g);
            DrawPawns(g);

		    if (game.IsEndTurn)
		    {
		        DrawRackoMessage(g);
		        return;
            }
		    
            DrawCallRackO(g);
            DrawPile(g);
        }

        private void DrawCallRackO(Graphics g)
        {
            // The button sprite switches to its enabled state while IsRacko holds; MouseDown tests
            // clicks against the same R_RACKO_BUTTON.
            g.DrawImage(tableBitmap, R_RACKO_BUTTON, game.IsRacko ? R_RACKO_BUTTON_ENABLED : R_RACKO_BUTTON_DISABLED,
                GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The draw pile shows its back until it is selected, then its face with both numbers; the
        /// discard pile is always face up and swaps to the highlight sprite while flashDiscard is
        /// set.
        /// </summary>
        private void DrawPile(Graphics g)
        {
            if (game.DrawPileTop != Game.NO_CARD)
            {
                if (game.DrawSelected)
                {
                    g.DrawImage(tableBitmap, CARD_DRAW_PILE_X, CARD_DRAW_PILE_Y, R_SELECTED_CARD_FORE, GraphicsUnit.Pixel);
                    DrawCardNumber(g, CARD_DRAW_PILE_X + 7, CARD_DRAW_PILE_Y + 5, game.DrawPileTop);
                    DrawRCardNumber(g, CARD_DRAW_PILE_X + 7, CARD_DRAW_PILE_Y + 5, game.DrawPileTop);
                }
                else
                {
                    g.DrawImage(tableBitmap, CARD_DRAW_PILE_X, CARD_DRAW_PILE_Y, R_CARD_BACK, GraphicsUnit.Pixel);
                }
            }

            if (game.DiscardPileTop != Game.NO_CARD)
            {
                if (flashDiscard)
                {
                    g.DrawImage(tableBitmap, CARD_DISCARD_PILE_X, CARD_DISCARD_PILE_Y, R_HIGHLIGHTED_FORE_SINGLE, GraphicsUnit.Pixel);
                }
                else
                {
                    var r = game.DiscardSelected ? R_SELECTED_CARD_FORE : R_CARD_FORE;
                    g.DrawImage(tableBitmap, CARD_DISCARD_PILE_X, CARD_DISCARD_PILE_Y, r, GraphicsUnit.Pixel);
                }
                DrawCardNumber(g, CARD_DISCARD_PILE_X + 7, CARD_DISCARD_PILE_Y + 5, game.DiscardPileTop);
                DrawRCardNumber(g, CARD_DISCARD_PILE_X + 7, CARD_DISCARD_PILE_Y + 5, game.DiscardPileTop);
            }
        }

        /// <summary>
        /// Human rack, face up. At a round end it marks the counted cards, and the perfect interval
        /// if the human won the round. The flashed card and the value labels are drawn on top.
        /// </summary>
        private void DrawHumanTable(Graphics g)
        {
            if (game.IsEndTurn)
                DrawTable(g, PILE_HUMAN_X0, PILE_HUMAN_Y0, game.HumanPlayer, game.HumanPlayer.InRackoCount, 
                    (game.TurnWinPlayer == game.HumanPlayer) ? game.HumanPlayer.PerfectInterval : null);
            else
                DrawTable(g, PILE_HUMAN_X0, PILE_HUMAN_Y0, game.HumanPlayer, 0, null);

            if (humanFlashCardIndex != -1)
            {
                var x = PILE_HUMAN_X0 + 4;
                var y = PILE_HUMAN_Y0 + 4 + CARD_PILE_DH*humanFlashCardIndex;
                // Rows 0 to 8 use partly hidden strips and row 9 the whole bottom card.
                if (humanFlashCardIndex < 9)
                {
                    g.DrawImage(tableBitmap, x, y, humanFlashCardIndex == 0 ? R_HIGHLIGHTED_FORE_TOP : R_HIGHLIGHTED_FORE_MIDDLE, GraphicsUnit.Pixel);
                }
                else
                {
                    g.DrawImage(tableBitmap, x, y, R_HIGHLIGHTED_FORE_BOTTOM, GraphicsUnit.Pixel);
                }
                // Row r shows card 9 - r. A middle strip also covers the top of the card below, so
                // that card's number is redrawn; the bottom card gets its lower-right number
                // instead.
                DrawCardNumber(g, PILE_HUMAN_X0 + 5 + 3, PILE_HUMAN_Y0 + 6 + CARD_PILE_DH*humanFlashCardIndex, game.HumanPlayer[9 - humanFlashCardIndex]);
                if (humanFlashCardIndex < 9)
                {
                    DrawCardNumber(g, PILE_HUMAN_X0 + 5 + 3, PILE_HUMAN_Y0 + 6 + CARD_PILE_DH * (humanFlashCardIndex+1), game.HumanPlayer[9 - humanFlashCardIndex - 1]);
                }
                else
                {
                    DrawRCardNumber(g, PILE_HUMAN_X0 + 5 + 3, PILE_HUMAN_Y0 + 6 + CARD_PILE_DH*humanFlashCardIndex, game.HumanPlayer[9 - humanFlashCardIndex]);
                }
            }

            // Landscape uses the tiny font for the labels.
            var f = (ClientSize.Width > ClientSize.Height) ? smallFont : Font;
            using (Brush brush = new SolidBrush(Color.YellowGreen))
            {
                for (int i = 0; i < 10; i++)
                {
                    // Labels run 50, 45, and so on down to 5, from the top row to the bottom.
                    var num = 5 * 10 - 5*i;
                    g.DrawString(num.ToString(), f, brush, NUMBERS_HUMAN_X0, NUMBERS_HUMAN_Y0 + i*CARD_PILE_DH);
                }
            }
        }

        /// <summary>
        /// Opponent rack: face up when a round has ended or a seat is picked, otherwise the back
        /// image with the flashed card highlighted.
        /// </summary>
        private void DrawCompTable(Graphics g)
        {
            if (game.IsEndTurn || showPlayerIndex > 0)
            {
                Player p;
                // Seat choice: the picked seat first, then a computer round winner, else seat 1.
                if (showPlayerIndex > 0)
                {
                    p = game[showPlayerIndex];
                } else if (game.TurnWinPlayer != null && !game.TurnWinPlayer.IsHuman)
                {
                    p = game.TurnWinPlayer;
                }
                else
                {
                    p = game[1];
                }
                if (game.IsEndTurn)
                {
                    DrawTable(g, PILE_COMP_X0, PILE_COMP_Y0, p, p.InRackoCount,
                        (game.TurnWinPlayer == p) ? p.PerfectInterval : null);
                }
                else
                {
                    DrawTable(g, PILE_COMP_X0, PILE_COMP_Y0, p, 0, null);
                }
            }
            else
            {
                g.DrawImage(tableBitmap, PILE_COMP_X0, PILE_COMP_Y0, 
                    new Rectangle(PILE_10_R_X0, PILE_10_R_Y0, PILE_10_W, PILE_10_H), GraphicsUnit.Pixel);

                if (computerFlashCardIndex != -1)
                {
                    var x = PILE_COMP_X0 + 4;
                    var y = PILE_COMP_Y0 + 4 + CARD_PILE_DH * computerFlashCardIndex;

                    if (computerFlashCardIndex < 9)
                    {
                        g.DrawImage(tableBitmap, x, y, 
                            computerFlashCardIndex == 0 ? R_HIGHLIGHTED_BACK_TOP : R_HIGHLIGHTED_BACK_MIDDLE,
                            GraphicsUnit.Pixel);
                    }
                    else
                    {
                        g.DrawImage(tableBitmap, x, y, R_HIGHLIGHTED_BACK_BOTTOM, GraphicsUnit.Pixel);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a face-up rack for p at (x0, y0), where row i shows p[9 - i], so index 9 is at the
        /// top. selectedCount, with 0 meaning none, sets how many cards from the bottom are
        /// highlighted. r, an interval of rack indexes, picks which of those use the _3 strips.
        /// </summary>
        private void DrawTable(Graphics g, int x0, int y0, Player p, int selectedCount, Interval r)
		{
            g.DrawImage(tableBitmap, x0, y0, 
                new Rectangle(PILE_10_X0, PILE_10_Y0, PILE_10_W, PILE_10_H), GraphicsUnit.Pixel);

            if (selectedCount > 0)
            {
                if (r != null)
                {
                    // Converts rack indexes to display rows: indexes 2 to 5 become rows 4 to 7.
                    r = new Interval(9 - r.Max, 9 - r.Min);
                }

                var x = x0 + 4;
                var y = y0 + 4;

                // With one card only the bottom is highlighted; with ten, every row.
                if (selectedCount == 1)
                {
                    g.DrawImage(tableBitmap, x, y + 126, R_HIGHLIGHTED_FORE_BOTTOM, GraphicsUnit.Pixel);
                } else if (selectedCount == 10)
                {
                    g.DrawImage(tableBitmap, x, y, 
                        (r != null) && r.Contains(0) ? R_HIGHLIGHTED_FORE_TOP_3 : R_HIGHLIGHTED_FORE_TOP_2, 
                        GraphicsUnit.Pixel);
                    for (int i = 1; i <= 8; i++)
                    {
                        g.DrawImage(tableBitmap, x, y + i * CARD_PILE_DH,
                            (r != null) && r.Contains(i) ? R_HIGHLIGHTED_FORE_MIDDLE_3 : R_HIGHLIGHTED_FORE_MIDDLE_2,
                            GraphicsUnit.Pixel);
                    }
                    g.DrawImage(tableBitmap, x, y + 126, 
                        (r != null) && r.Contains(9) ? R_HIGHLIGHTED_FORE_BOTTOM_3 : R_HIGHLIGHTED_FORE_BOTTOM_2, 
                        GraphicsUnit.Pixel);
                }
                else
                {
                    // Otherwise the bottom card and rows 10 - selectedCount through 8 are
                    // highlighted. For example, selectedCount 4 marks rows 6, 7, 8 and 9, and row
                    // 6 gets the shorter MIDDLE_LAST strip unless it lies inside r.
                    g.DrawImage(tableBitmap, x, y + 126,
                                (r != null) && r.Contains(9) ? R_HIGHLIGHTED_FORE_BOTTOM_3 : R_HIGHLIGHTED_FORE_BOTTOM_2,
                                GraphicsUnit.Pixel);
                    for (int i = 0; i < selectedCount - 1; i++)
                    {
                        if (i == 0)
                        {
                            g.DrawImage(tableBitmap, x, y + (10 - selectedCount) * CARD_PILE_DH,
                                    (r != null) && r.Contains(10 - selectedCount + i) ? R_HIGHLIGHTED_FORE_MIDDLE_3 : R_HIGHLIGHTED_FORE_MIDDLE_LAST,
                                    GraphicsUnit.Pixel);
                        }
                        else
                        {
                            g.DrawImage(tableBitmap, x, y + (10 - selectedCount + i) * CARD_PILE_DH,
                                        (r != null) && r.Contains(10 - selectedCount + i) ? R_HIGHLIGHTED_FORE_MIDDLE_3 : R_HIGHLIGHTED_FORE_MIDDLE_2,
                                        GraphicsUnit.Pixel);
                        }
                    }
                }
            }

		    // Left-hand numbers go on every row; after the loop lastX and lastY point at the
		    // bottom card, which also gets the lower-right number for p[0].
		    var lastX = 0;
            var lastY = 0;

            for (var i = 0; i < 10; i++)
			{
                lastX = x0 + 5 + 3;
                lastY = y0 + 6 + CARD_PILE_DH*i;
                DrawCardNumber(g, lastX, lastY, p[9 - i]);
            }

            DrawRCardNumber(g, lastX, lastY, p[0]);
        }

        private void DrawCardNumber(Graphics g, int x0, int y0, int n)
        {
            // Offset grows with the value, e.g. NUMBER_SHIFT = 2.0 and n = 10 puts the number 20
            // pixels right of x0.
            var x = x0 + (int) (NUMBER_SHIFT*n);
            DrawNumber(g, x, y0, n);
        }

        /// <summary>
        /// Draws n one digit at a time from the sheet, advancing by each glyph's width. For 37, the
        /// 3 is taken from x 29 (9 wide) and drawn at x0, then the 7 from x 68 is drawn at x0 + 9.
        /// </summary>
        private void DrawNumber(Graphics g, int x0, int y0, int n)
        {
            var s = n.ToString();

            for (int i = 0; i < s.Length; i++)
            {
                var d = Int32.Parse(s.Substring(i, 1));
                var sx = digits_x[d];
                var w = digits_w[d];

                g.DrawImage(tableBitmap, new Rectangle(x0, y0, w, DIGIT_H), sx, DIGITS_Y, w, DIGIT_H, GraphicsUnit.Pixel, margentaTransparent);

                x0 += w;
            }
        }

        /// <summary>
        /// Lower-right number: it starts 7 pixels in from the card's right edge and moves left as n
        /// grows, mirroring the left-hand offset, and sits near the card's bottom at y0 + 35.
        /// </summary>
        private void DrawRCardNumber(Graphics g, int x0, int y0, int n)
        {
            var x = x0 + CARD_W - 7 - (int)(NUMBER_SHIFT * n);
            var y = y0 - 4 + CARD_H - DIGIT_H;
            DrawRNumber(g, x, y, n);
        }

        /// <summary>
        /// Steps left before each glyph, so the first digit lands rightmost. For 37, the 3 fills x0
        /// - 9 to x0 and the 7 fills x0 - 18 to x0 - 9, both taken from the second glyph row at
        /// index 9 - digit.
        /// </summary>
        private void DrawRNumber(Graphics g, int x0, int y0, int n)
        {
            var s = n.ToString();

            for (int i = 0; i < s.Length; i++)
            {
                var d = Int32.Parse(s.Substring(i, 1));
                var sx = digits_r_x[9 - d];
                var w = digits_w[d];

                x0 -= w;

                g.DrawImage(tableBitmap, new Rectangle(x0, y0, w, DIGIT_H), sx, DIGITS_R_Y, w, DIGIT_H, GraphicsUnit.Pixel, margentaTransparent);
            }
        }

        /// <summary>
        /// Draws a pawn, total score and last-round score for every seat. At a round end the human
        /// pawn and the shown opponent are highlighted, using seat 1 when none is picked. During
        /// play only the seat whose turn it is is highlighted.
        /// </summary>
        private void DrawPawns(Graphics g)
        {
            using (Brush winBrush = new SolidBrush(Color.Orange))
            {
                using (Brush lwBrush = new SolidBrush(Color.Yellow))
                {
                    using (Brush rBrush = new SolidBrush(Color.Black))
                    {

                        for (int i = 0; i < game.NumPlayers; i++)
                        {
                            Rectangle pr;
                            if (game.IsEndTurn)
                            {
                                pr = i == 0 ? R_HUMAN_PAWN_SELECTED
                                            : i == showPlayerIndex || (showPlayerIndex == -1 && i == 1) ? R_COMP_PAWN_SELECTED : R_COMP_PAWN;
                            }
                            else
                            {
                                pr = (i == 0) ? (i == game.TurnPlayerIndex) ? R_HUMAN_PAWN_SELECTED : R_HUMAN_PAWN
                                              : (i == game.TurnPlayerIndex) ? R_COMP_PAWN_SELECTED : R_COMP_PAWN;
                            }

                            g.DrawImage(tableBitmap, R_PAWNS[i], pr, GraphicsUnit.Pixel);

                            // The winner of the whole game is drawn in orange, everyone else in
                            // black.
                            g.DrawString("" + game[i].TotalScore, Font,
                                (winPlayer == game[i]) ? winBrush : rBrush, R_PAWNS_SCORE[i], stringFormatCenter);

                            // The last-round score appears only when positive, in yellow for the
                            // round winner.
                            if (game[i].LastRoundScore > 0)
                            {
                                g.DrawString("+" + game[i].LastRoundScore, Font,
                                    (game.TurnWinPlayer == game[i]) ? lwBrush : rBrush, R_PAWNS_LAST_SCORE[i],
                                    stringFormatCenter);
                            }
                        }
                    }
                }
            }
        }
		#endregion

        #region Menu
        /// <summary>
        /// Tells the engine to exit before closing; the Closed handler then saves or clears the
        /// stored game.
        /// </summary>
        private void miExit_Click(object sender, System.EventArgs e)
		{
                if (game != null)
                {
                    this.game.ExitGame();
                }

				Close();
        }

		/// <summary>
		/// The classic game is the four-player game.
		/// </summary>
		private void miNewClassicGame_Click(object sender, System.EventArgs e)
		{
            NewGame();
            Refresh();
		}

		private void NewGame()
		{
            NewGame(4);
		}

        /// <summary>
        /// Old listeners are removed before the game is replaced, so events from the previous game
        /// no longer reach the form. The new game's listeners and number scale are set before
        /// StartGame, so any event it raises is handled.
        /// </summary>
        private void NewGame(int numPlayers)
        {
            clear();
            miNextRound.Enabled = false;
            
            UnInitializeGameListeners();
            
            game = new Game(numPlayers, profile.Options.Difficulty);
            
            InitializeGameListeners();

            game.StartGame();
            // Invalidate followed by Update repaints at once instead of waiting for the message
            // loop; the handlers below use the same pair.
            Invalidate();
            Update();
        }

        private void InitializeGameListeners()
        {
            game.OnRackO += game_OnRackO;
            game.OnNextRound += game_OnNextRound;
            game.OnSelectCard += game_OnSelectCard;
            game.OnPlayDiscard += game_OnPlayDiscard;
            game.OnPlayDraw += game_OnPlayDraw;
            game.OnPlayDrop += game_OnPlayDrop;
            game.OnShuffle += game_OnShuffle;
            game.OnGameEnd += game_OnGameEnd;
            // Cast before dividing. With game.Max 60 the scale is 57 / 60 = 0.95, so card 60 is
            // shifted 57 pixels.
            NUMBER_SHIFT = ((double)(CARD_DIGIT_X_MAX - 3))/game.Max;

            winPlayer = null;
        }

        private void UnInitializeGameListeners()
        {
            if (game != null)
            {
                game.OnRackO -= game_OnRackO;
                game.OnNextRound -= game_OnNextRound;
                game.OnSelectCard -= game_OnSelectCard;
                game.OnPlayDiscard -= game_OnPlayDiscard;
                game.OnPlayDraw -= game_OnPlayDraw;
                game.OnPlayDrop -= game_OnPlayDrop;
                game.OnShuffle -= game_OnShuffle;
                game.OnGameEnd -= game_OnGameEnd;
            }
        }

        /// <summary>
        /// Repaints first so the final scores are visible behind the modal message.
        /// </summary>
        private void game_OnGameEnd(Player player)
        {
            winPlayer = player;
            miNextRound.Enabled = false;
            Invalidate();
            Update();
            if (player.IsHuman)
            {
                MessageBox.Show(profile.Locale["WIN"]);
            }
            else
            {
                MessageBox.Show(profile.Locale["LOST"]);
            }
        }

        /// <summary>
        /// A shuffle is shown like a pile change, with the same pause.
        /// </summary>
        private void game_OnShuffle()
        {
            game_OnSelectCard();
        }

        /// <summary>
        /// Flashes the discard pile after the repaint; the player and index are not used.
        /// </summary>
        private void game_OnPlayDrop(Player player, int index)
        {
            Invalidate();
            Update();
            FlashDiscard();
        }

        /// <summary>
        /// index is a rack index; FlashHumanCard and FlashComputerCard turn it into a display row.
        /// </summary>
        private void game_OnPlayDraw(Player player, int index)
        {
            Invalidate();
            Update();
            if (player.IsHuman)
            {
                FlashHumanCard(index);
            }
            else
            {
                FlashComputerCard(index);
            }
        }

        private void game_OnPlayDiscard(Player player, int index)
        {
            Invalidate();
            Update();
            if (player.IsHuman)
            {
                FlashHumanCard(index);
            }
            else
            {
                FlashComputerCard(index);
            }
        }

        private void game_OnSelectCard()
        {
            game_OnSelectCard(true);
        }

        /// <summary>
        /// Repaints only the two pile areas. The pause, sized by speed from 1000 ms at speed 1 to
        /// 200 ms at speed 5, is skipped for the human's own clicks.
        /// </summary>
        private void game_OnSelectCard(bool pause)
        {
            Invalidate(R_DRAW_PILE);
            Invalidate(R_DISCARD_PILE);
            Update();

            if (pause)
            {
                sleep(selectSleepMs[profile.Options.AnimationSpeed - 1]);
            }
        }

        /// <summary>
        /// Clicks made while the round changed are dropped.
        /// </summary>
        private void game_OnNextRound()
        {
            Invalidate();
            Update();

            EatMouseClicks();
        }

        /// <summary>
        /// At a round end it shows the winner's rack if the winner sits at seat 2 or later,
        /// otherwise seat 1. The next-round item becomes Next for a finished round and Continue
        /// otherwise, and is enabled either way.
        /// </summary>
        private void game_OnRackO(Player player)
        {
            if (game.IsEndTurn)
            {
                showPlayerIndex = 1;
                for (int pi = 2; pi < game.NumPlayers; pi++)
                {
                    if (game[pi] == game.TurnWinPlayer)
                    {
                        showPlayerIndex = pi;
                        break;
                    }    
                }
                miNextRound.Text = profile.Locale["miNextRound_Next"];
            }
            else
            {
                miNextRound.Text = profile.Locale["miNextRound_Continue"];
            }
            miNextRound.Enabled = true;

            Invalidate();
            Update();
        }

        private void DrawRackoMessage(Graphics g)
        {
            g.DrawImage(tableBitmap, RACKO_MESSAGE_X, RACKO_MESSAGE_Y, R_RACKO_MESSAGE, GraphicsUnit.Pixel);
        }
        #endregion

        /// <summary>
        /// At a round end, pressing an opponent pawn shows that seat's rack. During play the checks
        /// run in order: the Rack-O button, then placing a selected card into the rack, then
        /// picking a pile.
        /// </summary>
        private void RackOMainForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (game != null)
            {
                if (game.IsEndTurn)
                {
                    for (int i = 1; i < game.NumPlayers; i++)
                    {
                        if (R_PAWNS[i].Contains(e.X, e.Y))
                        {
                            showPlayerIndex = i;
                            Invalidate();
                            Update();
                            return;
                        }
                    }
                }
                else
                {
                    if (game.IsRacko && R_RACKO_BUTTON.Contains(e.X, e.Y))
                    {
                        game.CallRackO(game.HumanPlayer);
                        return;
                    }
                    else if (game.DiscardSelected || game.DrawSelected)
                    {
                        // Placement needs a selected card and a click inside the human rack's card
                        // column.
                        if (e.X > PILE_HUMAN_X0 + 3 &&
                            e.X < PILE_HUMAN_X0 + 3 + CARD_W &&
                            e.Y > PILE_HUMAN_Y0 + 3)
                        {
                            int pos = -1;

                            // Strip rows 0 to 8 map to rack index 9 - row, and below them only the
                            // bottom card counts. With PILE_HUMAN_Y0 5, a click at y 40 gives (40
                            // - 8) / 14 = 2, so index 7.
                            var pileY = e.Y - PILE_HUMAN_Y0 - 3;
                            var pileI = pileY/CARD_PILE_DH;

                            if (pileI >= 0 && pileI <= 8)
                            {
                                pos = 9 - pileI;
                            }
                            else if (R_LAST_PILE_CARD.Contains(e.X, e.Y))
                            {
                                pos = 0;
                            }

                            if (pos != -1)
                            {
                                game.MoveSelectedToIndex(pos);
                                Invalidate();
                                Update();
                                FlashHumanCard(pos);
                                // While IsRacko holds the turn is not passed here; the Rack-O
                                // button or the next-round item moves on from there.
                                if (!game.IsRacko)
                                {
                                    game.NextTurn();
                                }
                                return;
                            }
                        }
                    }
                    // If the setter leaves DiscardSelected false, the click counts as a finished
                    // move: the discard pile flashes and the turn passes unless IsRacko holds.
                    if (game.DiscardPileCount > 0 && R_DISCARD_PILE.Contains(e.X, e.Y))
                    {
                        game.DiscardSelected = true;
                        if (!game.DiscardSelected)
                        {
                            Invalidate(R_DRAW_PILE);
                            Update();
                            FlashDiscard();
                            if (!game.IsRacko)
                            {
                                game.NextTurn();
                            }
                            return;
                        }
                    } else if (game.DrawPileCount > 0 && R_DRAW_PILE.Contains(e.X, e.Y))
                    {
                        game.DrawSelected = true;
                    }

                    // Repaints the piles without pausing.
                    game_OnSelectCard(false);
                }
            }
        }

        /// <summary>
        /// Converts a rack index into a display row, e.g. index 9 becomes row 0.
        /// </summary>
        private void FlashHumanCard(int index)
        {
            FlashCard(PILE_HUMAN_X0, PILE_HUMAN_Y0, 9 - index, ref humanFlashCardIndex);
        }

        private void FlashComputerCard(int index)
        {
            FlashCard(PILE_COMP_X0, PILE_COMP_Y0, 9 - index, ref computerFlashCardIndex);
        }

        /// <summary>
        /// Runs from 350 ms at speed 1 down to 150 ms at speed 5.
        /// </summary>
        private int getFlashSleep()
        {
            return 150 + (50*(5 - profile.Options.AnimationSpeed));
        }

        /// <summary>
        /// Once the game is stopped no waiting happens, so animations finish at once.
        /// </summary>
        private void sleep(int ms)
        {
            if (!game.IsStopped)
            {
                Thread.Sleep(ms);
            }
        }

        /// <summary>
        /// Blinks one row twice: on, pause, off, pause, on, pause, off. Rows 0 to 8 repaint a
        /// 19-pixel strip (4 + 14 + 1), row 9 a full card. Ends by dropping queued clicks.
        /// </summary>
        private void FlashCard(int x0, int y0, int index, ref int flashIndex)
        {
            var ms = getFlashSleep();

            var x = x0 + 4;
            var y = y0 + 4 + CARD_PILE_DH*index;
            var r = new Rectangle(x, y, CARD_W, (index < 9) ? 4 + CARD_PILE_DH + 1 : (CARD_H));

            for (int i = 0; i < 2; i++)
            {
                flashIndex = index;
                Invalidate(r);
                Update();
                sleep(ms);
                flashIndex = -1;
                Invalidate(r);
                Update();
                if (i == 0)
                {
                    sleep(ms);
                }
            }
            EatMouseClicks();
        }

        /// <summary>
        /// The same two blinks, for the discard pile.
        /// </summary>
        private void FlashDiscard()
        {
            var ms = getFlashSleep();

            var r = new Rectangle(CARD_DISCARD_PILE_X, CARD_DISCARD_PILE_Y, CARD_IMAGE_W, CARD_IMAGE_H);

            for (int i = 0; i < 2; i++)
            {
                flashDiscard = true;
                Invalidate(r);
                Update();
                sleep(ms);
                flashDiscard = false;
                Invalidate(r);
                Update();
                if (i == 0)
                {
                    sleep(ms);
                }
            }
            EatMouseClicks();
        }

        /// <summary>
        /// Detaches the mouse-down handler while DoEvents drains the message queue, so clicks made
        /// during a pause are processed with no handler attached; the finally reattaches it even if
        /// pumping throws.
        /// </summary>
        private void EatMouseClicks()
        {
            MouseDown -= RackOMainForm_MouseDown;
            try
            {
                Application.DoEvents();
            } finally {
                MouseDown += RackOMainForm_MouseDown;
            }
        }
        /// <summary>
        /// Outside a round end, releasing the mouse hides an opponent rack that was being shown.
        /// </summary>
        private void RackOMainForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (game != null)
            {
                if (game.IsEndTurn)
                {
                    return;
                }

                if (showPlayerIndex > 0)
                {
                    showPlayerIndex = -1;
                    Invalidate();
                    Update();
                }
            }
        }

        /// <summary>
        /// At a round end this starts the next round; otherwise it passes the turn that MouseDown
        /// held back while IsRacko held.
        /// </summary>
        private void miNextRound_Click(object sender, System.EventArgs e)
        {
            if (game.IsEndTurn)
            {
                miNextRound.Enabled = false;
                clear();
                game.ContinueGame();
            }
            else
            {
                game.NextTurn();
            }

            EatMouseClicks();
            Invalidate();
            Update();
        }

        /// <summary>
        /// Only the shown-seat choice is reset.
        /// </summary>
        private void clear()
        {
            showPlayerIndex = -1;
        }

	    private void mi4PlayerGame_Click(object sender, EventArgs e)
	    {
            NewGame(4);
	    }

	    private void mi3PlayerGame_Click(object sender, EventArgs e)
	    {
            NewGame(3);
	    }

	    private void mi2PlayerGame_Click(object sender, EventArgs e)
	    {
            NewGame(2);
	    }

	    /// <summary>
	    /// A language change updates the options, saves them through ApplyProfile, then
	    /// retranslates the form.
	    /// </summary>
	    private void miEnglish_Click(object sender, EventArgs e)
	    {
            profile.Options.Language = "en";
	        ApplyProfile();
	        Localize();
        }

	    private void miEsperanto_Click(object sender, EventArgs e)
	    {
            profile.Options.Language = "eo";
	        ApplyProfile();
            Localize();
        }

	    private void miRussian_Click(object sender, EventArgs e)
	    {
            profile.Options.Language = "ru";
	        ApplyProfile();
	        Localize();
        }

	    /// <summary>
	    /// The form passes the difficulty to Game only in NewGame, so a change takes effect with
	    /// the next new game.
	    /// </summary>
	    private void miDifficultyEasy_Click(object sender, EventArgs e)
	    {
            profile.Options.Difficulty = GameDifficulty.EASY;
	        ApplyProfile();
	    }

        private void miDifficultyNormal_Click(object sender, EventArgs e)
        {
            profile.Options.Difficulty = GameDifficulty.NORMAL;
            ApplyProfile();
        }

        private void miDifficultyAdvanced_Click(object sender, EventArgs e)
        {
            profile.Options.Difficulty = GameDifficulty.ADVANCED;
            ApplyProfile();
        }

	    private void miAbout_Click(object sender, EventArgs e)
	    {
            using (var aboutdlg = new PocketLib.Forms.AboutDlgQVGA("Pocket Rack-O", "1.0 (QVGA)"))
            {
                aboutdlg.ShowDialog();
            }
	    }

	    private void RackOMainForm_Closed(object sender, EventArgs e)
	    {
            SaveGame();
	    }

	    /// <summary>
	    /// The item text is the speed number 1 to 5, which indexes selectSleepMs and feeds
	    /// getFlashSleep.
	    /// </summary>
	    private void miSpeed_Click(object sender, EventArgs e)
	    {
	        var mi = sender as MenuItem;
	        if (mi != null)
	        {
	            var n = Int32.Parse(mi.Text);
	            profile.Options.AnimationSpeed = n;
	            ApplyProfile();
	        }
	    }
		#endregion
	}
}
