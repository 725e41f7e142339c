using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace PocketRackO.Engine {
	/**
	 * Основной игровой объект.
	 */
	public class Game {
		public delegate void GameDelegate();
		public delegate void PlayerDelegate(Player player);
		public delegate void PlayerMoveDelegate(Player player, int index);
		
		/**
		 * Константа, обозначающая что карта не видна.
		 */
		public const int NO_CARD = -1;

		/**
		 * Событие на завершение игрового раунда.
		 */
		public event PlayerDelegate OnRackO = null;
		
		/**
		 * Событие на завершение игры.
		 */
		public event PlayerDelegate OnGameEnd = null;
		
		/**
		 * Событие на начало нового раунда.
		 */
		public event GameDelegate OnNextRound = null;
		
		/**
		 * Событие на выбор карты игроком.
		 */
		public event GameDelegate OnSelectCard = null;
		
		/**
		 * Событие на перемешивание карт.
		 */
		public event GameDelegate OnShuffle = null;
		
		/**
		 * Событие на сброс карты из колоды.
		 */
		public event PlayerMoveDelegate OnPlayDrop = null;
		
		/**
		 * Событие на вложение карты из сброса в руку игрока.
		 */
		public event PlayerMoveDelegate OnPlayDiscard = null;
		
		/**
		 * Событие на вложение карты из колоды в руку игрока.
		 */
		public event PlayerMoveDelegate OnPlayDraw = null;
		
		//Сложность
		private readonly GameDifficulty difficulty;
		
		//Игроки
		private readonly Player[] players;
		
		//Флаг, указывающий, что игра окончена, а игрок вызвал РАККО
		private bool isRacko;
		
		//Колода
		private LinkedList<int> drawPile;
		
		//Сброс
		private LinkedList<int> discardPile;
		
		//Максимальное для колоды число
		private readonly int max;
		
		//Флаг, указывающий, что выполняется выход из игры
		private bool stopped;
		
		//Флаг, указывающий, что игра окончена
		private bool finished;
		
		//Флаг окончания хода
		private bool endTurn;
		
		//Флаги выбора
		private bool drawSelected, discardSelected;
		
		private readonly Random rand = new Random();
		
		//Номер игрока, ходящего сейчас
		private int turnPlayerIndex = -1;
		
		//Номер игрока, который выиграл предыдущий раунд.
		private int turnWinPlayerIndex = -1;
		
		/**
		 * Инициализирует новый объект.
		 *  @param numPlayers   Число игроков (2-4)
		 *  @throws ArgumentOutOfRangeException если numPlayers вне [2,4]
		 */
		public Game(int numPlayers, GameDifficulty difficulty) {
			// Only 2 to 4 players are allowed, because the deck size formula and the deal assume
			// that range.
			if(numPlayers < 2 || numPlayers > 4) {
				throw new ArgumentOutOfRangeException("2-4 players only");
			}
			this.difficulty = difficulty;
			// Deck size grows by ten cards per extra player: 2 players give 40 cards, 3 give 50, 4
			// give 60, so each hand of ten still leaves cards to draw.
			this.max = 40+10*(numPlayers-2);
			players = new Player[numPlayers];
			for(int i=0; i<players.Length; i++) {
				players[i] = new Player(max, difficulty);
				//выставление первого игрока человеком
				if(i == 0) {
					// Index 0 is always the human; HumanPlayer and the turn loop rely on this.
					players[i].IsHuman = true;
				}
			}
		}
		
		/**
		 * Возвращает кол-во игроков.
		 */
		public int NumPlayers {
			get {return players.Length;}
		}
		
		/**
		 * Флаг окончания текущего хода.
		 */
		public bool IsEndTurn {
			get {return endTurn;}
		}
		
		/**
		 * Флаг окончания игры
		 */
		public bool IsFinished {
			get {return finished;}
		}
		
		/**
		 * Флаг того, что выбрана карта из колоды. Если она уже выбрана,
		 *  и выбрать из сброса => сброс.
		 */
		public bool DrawSelected {
			get {return drawSelected;}
			set {
				drawSelected = value;
				if(drawSelected) {
					discardSelected = false;
				}
			}
		}
		
		/**
		 * Флаг того, что выбрана карта из сброса. Если уже выбрана
		 *  карта из колоды => сброс из колоды.
		 */
		public bool DiscardSelected {
			get {return discardSelected;}
			set {
				// Choosing the discard while a draw card is picked means the drawn card is dropped
				// onto the discard pile instead of played.
				if(drawSelected) {
					MoveFromDrawToDiscard();
					drawSelected = false;
					discardSelected = false;
				} else {
					discardSelected = value;
				}
			}
		}
		
		/**
		 * Уточняет макс. число на картах для формирования.
		 */
		public int Max {
			get {return max;}
		}
		
		/**
		 * Начинает новую игру.
		 */
		public void StartGame() {
			//колода
			drawPile = new LinkedList<int>();
			List<int> cards = new List<int>();
			for(int i=0; i<max; i++) {
				cards.Add(i+1);
			}
			// Picks a random remaining card each time so the draw pile ends up in a uniform random
			// order.
			while(cards.Count > 0) {
				int index = rand.Next(cards.Count);
				drawPile.AddLast(cards[index]);
				cards.RemoveAt(index);
			}
			//раздача игрокам
			for(int i=0; i<players.Length; i++) {
				int[] hand = new int[10];
				for(int j=0; j<10; j++) {
					// Deals ten cards per player from the top; with 4 players that uses 40 of 60
					// cards.
					hand[j] = drawPile.First.Value;
					drawPile.RemoveFirst();
				}
				players[i].InitializeHand(hand);
			}
			//сброс
			discardPile = new LinkedList<int>();
			// One card is turned up so the discard pile is never empty when the first turn reads
			// its top.
			discardPile.AddFirst(drawPile.First.Value);
			drawPile.RemoveFirst();
			//состояния игры
			endTurn = false;
			isRacko = false;
			// Reset before NextTurn so TurnWinPlayer reports nobody until a round is won.
			turnWinPlayerIndex = -1;//выигравший не определен
			NextTurn();
		}
		
		/**
		 * Продолжает текущую игру.
		 */
		public void ContinueGame() {
			//обнуляем результаты игроков
			foreach(Player p in players) {
				// Only the last round score is cleared; totals carry over into the next round.
				p.LastRoundScore = 0;
			}
			//начинаем игру
			StartGame();
		}
		
		/**
		 * Завершить текущую игру
		 */
		public void EndGame(Player p) {
			finished = true;
			if(OnGameEnd != null) 
				OnGameEnd(p);
		}
		
		/**
		 * Необходимо прекратить игру.
		 */
		public void ExitGame() {
			//выставление флага окончания игры
			stopped = true;
		}
		
		/**
		 * Окончательное завершение всех игр.
		 */
		public bool IsStopped {
			get {return stopped;}
		}
		
		/**
		 * Возвращает истину, когда игрок вызывает РАККО.
		 */
		public bool IsRacko {
			get {return isRacko;}
		}
		
		/**
		 * Игрок, выигравший последний раунд.
		 */
		public Player TurnWinPlayer {
			get {
				if(turnWinPlayerIndex != -1) {
					return players[turnWinPlayerIndex];
				}
				return null;
			}
		}
		
		/**
		 * Функция вызова РАККО игроком.
		 */
		public void CallRackO(Player p) {
			// Does nothing unless the hand is fully in rising order.
			if(p.IsRackO) {
				//сброс флага РАККО
				isRacko = false;
				//окончание хода
				endTurn = true;
				//подсчет и выставление очков
				int i;
				for(i=0; i<players.Length; i++) {
					// Every player scores, not just the winner: 5 per card in the rising run from
					// the left, plus bonuses for the winner.
					players[i].LastRoundScore = calculateRoundScore(players[i], p);
					players[i].TotalScore += players[i].LastRoundScore;
				}
				//выигравший раунд выставлен
				for(i=0; i<players.Length; i++) {
					if(p == players[i]) {
						turnWinPlayerIndex = i;
						break;
					}
				}
				//событие окончания раунда
				if(OnRackO != null) {
					OnRackO(p);
				}
				//проверка на окончание всей игры
				Player bestPlayer = null;
				foreach(Player pl in players) {
					// A game ends only when someone reaches 500; among several such players the
					// highest total wins, and a tie keeps the first found.
					if(pl.TotalScore >= 500) {
						if(bestPlayer == null || pl.TotalScore > bestPlayer.TotalScore) {
							bestPlayer = pl;
						}
					}
				}
				if(bestPlayer != null) {
					EndGame(bestPlayer);
				}
			}
		}
		
		/**
		 * Подсчет очков.
		 */
		public static int calculateRoundScore(Player p, Player winPlayer) {
			int score = 0;
			//5 за каждого в РАККО
			score += 5*p.InRackoCount;
			if(p == winPlayer) {
				//25 за победу
				score += 25;
				//проверка в идеальный набор
				Interval inter = p.PerfectInterval;
				if(inter != null) {
					switch(inter.Length) {
						case 3: //50 за 3 подряд
							score += 50;
							break;
						case 4: //100 за 4 подряд
							score += 100;
							break;
						case 5: //200 за 5 подряд
							score += 200;
							break;
						// Any run longer than five falls here; runs shorter than three never reach
						// the switch because PerfectInterval only keeps runs of three or more.
						default: //400 за 6 и более подряд
							score += 400;
							break;
					}
				}
			}
			return score;
		}
		
		/**
		 * Переход к следующему игроку. Или завершение игры.
		 *  Для игроков ботов автоматически сработает их ход.
		 */
		public void NextTurn() {
			//выставление флагов на игрока
			drawSelected = false;
			discardSelected = false;
			//проверка, не закончилась ли колода
			checkShuffle();
			//следующий выбранный игрок
			if(turnPlayerIndex < 0) {
				//новый раунд
				turnPlayerIndex = 0;
			} else {
				// Wraps round after the last player back to the human at index 0.
				turnPlayerIndex++;
				if(turnPlayerIndex >= this.NumPlayers) {
					turnPlayerIndex = 0;
				}
			}
			//событие на запрос карты
			if(OnNextRound != null) {
				OnNextRound();
			}
			//если ручной - окончание
			if(TurnPlayer.IsHuman) {
				return;
			}
			//если ход ИИ - проигрывание хода
			computerTurn();
			//после хода два варианта: вызов РАККО или новым игроком
			if(TurnPlayer.IsRackO) {
				CallRackO(TurnPlayer);
			} else {
				NextTurn();
			}
		}
		
		//Проверка окончания колоды.
		private void checkShuffle() {
			// When the draw pile is empty the whole discard pile is turned over into it and its
			// top card is turned up again as the new discard.
			if(drawPile.Count == 0) {
				while(discardPile.Count > 0) {
					// Adding each discard to the front reverses the pile, so the oldest discard
					// ends up on top of the draw pile.
					drawPile.AddFirst(discardPile.First.Value);
					discardPile.RemoveFirst();
				}
				discardPile.AddFirst(drawPile.First.Value);
				drawPile.RemoveFirst();
				if(OnShuffle != null) {
					OnShuffle();
				}
			}
		}
		
		//Автоматический ход компьютера
		private void computerTurn() {
			//сброс
			int discard = discardPile.First.Value;
			// The discard is tried first; passing true tells the strategy the card is the face-up
			// discard.
			int index = TurnPlayer.CanPlay(discard, true);
			if(index != Strategy.NOPLAY) {
				DiscardSelected = true;
				if(OnSelectCard != null) {
					OnSelectCard();
				}
				MoveSelectedToIndex(index);
				if(OnPlayDiscard != null) {
					OnPlayDiscard(TurnPlayer, index);
				}
				//окончание хода, так как карта из сброса в руку
			} else {
				//колода
				int draw = drawPile.First.Value;
				DrawSelected = true;
				if(OnSelectCard != null) {
					OnSelectCard();
				}
				//проверка на возможность поставить сразу
				index = TurnPlayer.CanPlay(draw, false);
				if(index != Strategy.NOPLAY) {
					MoveSelectedToIndex(index);
					if(OnPlayDraw != null) {
						OnPlayDraw(TurnPlayer, index);
					}
				} else {
					// The flag is cleared before the drop so MoveFromDrawToDiscard is not repeated
					// through the DiscardSelected setter.
					drawSelected = false;
					MoveFromDrawToDiscard();
					if(OnPlayDrop != null) {
						OnPlayDrop(TurnPlayer, -1);
					}
				}
			}
		}
		
		//// информация
		
		/**
		 * Получение человека.
		 */
		public Player HumanPlayer {
			get {return players[0];}
		}
		
		/**
		 * Получение игрока по индексу.
		 */
		public Player this[int index] {
			get {return players[index];}
		}
		
		/**
		 * Индекс игрока, ходящего сейчас.
		 */
		public int TurnPlayerIndex {
			get {return turnPlayerIndex;}
		}
		
		/**
		 * Индекс предыдущего выигравшего игрока.
		 */
		public int TurnWinPlayerIndex {
			get {return turnWinPlayerIndex;}
		}
		
		/**
		 * Игрок, ходящий сейчас
		 */
		public Player TurnPlayer {
			get {
				if(turnPlayerIndex >= 0) {
					return players[turnPlayerIndex];
				}
				return null;
			}
		}
		
		/**
		 * Кол-во карт в колоде.
		 */
		public int DrawPileCount {
			get {return drawPile.Count;}
		}
		
		/**
		 * Верхняя карта в колоде либо NO_CARD, если пуста.
		 */
		public int DrawPileTop {
			get {
				if(drawPile.Count > 0) {
					return drawPile.First.Value;
				}
				return NO_CARD;
			}
		}
		
		/**
		 * Кол-во карт в сбросе.
		 */
		public int DiscardPileCount {
			get {return discardPile.Count;}
		}
		
		/**
		 * Верхняя карта в сбросе либо NO_CARD, если пуста.
		 */
		public int DiscardPileTop {
			get {
				if(discardPile.Count > 0) {
					return discardPile.First.Value;
				}
				return NO_CARD;
			}
		}
		
		/**
		 * Поставить выбранное в руку в заданный индекс.
		 */
		public void MoveSelectedToIndex(int i) {
			moveSelectedToIndex(TurnPlayer, i);
		}
		
		//Перенос выбранного в руку в заданный индекс.
		private void moveSelectedToIndex(Player p, int i) {
			//проверка на состояние
			checkFinished();
			//проверка на границы
			if(i < 0 || i > 9) {
				throw new IndexOutOfRangeException("Index must be in [0,9]: "+i);
			}
			//два варианта: из сброса или из колоды
			if(drawSelected) {
				// The replaced card is read before Play overwrites that slot, and it then goes on
				// top of the discard pile.
				int number = p[i];
				//поочередно в руку, сброс, флаги
				p.Play(DrawPileTop, i);
				drawPile.RemoveFirst();
				discardPile.AddFirst(number);
				drawSelected = false;
			} else if(discardSelected) {
				int number = p[i];
				//поочередно в руку, сброс, флаги
				p.Play(DiscardPileTop, i);
				discardPile.RemoveFirst();
				discardPile.AddFirst(number);
				discardSelected = false;
			}
			//проверка на окончание
			if(p.IsRackO && p.IsHuman) {
				isRacko = true;
				if(OnRackO != null) {
					OnRackO(p);
				}
			}
		}
		
		//Перемещение верхней карты колоды в сброс.
		private void MoveFromDrawToDiscard() {
			checkFinished();
			int number = DrawPileTop;
			drawPile.RemoveFirst();
			discardPile.AddFirst(number);
		}
		
		//Проверка на окончание игры.
		private void checkFinished() {
			// After a RackO has been scored, any further move on the round is rejected.
			if(endTurn) {
				throw new InvalidOperationException("Game is finished!");
			}
		}
		
		//// сохранение и загрузка
		public byte[] Save() {
			// Field order in the save is the format; Load reads the same fields in the same order,
			// so both must change together.
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			try {
				//saving difficulty
				writer.Write((int)difficulty);
				//number of players
				writer.Write(players.Length);
				//saving each Player
				foreach(Player p in players) {
					p.Save(writer);
				}
				writer.Write(turnPlayerIndex);
				writer.Write(turnWinPlayerIndex);
				//saving flags
				writer.Write(isRacko);
				//saving draw pile
				writer.Write(drawPile.Count);
				foreach(int i in drawPile) {
					writer.Write(i);
				}
				//saving discard pile
				writer.Write(discardPile.Count);
				foreach(int i in discardPile) {
					writer.Write(i);
				}
				writer.Write(finished);
				writer.Write(endTurn);
				writer.Write(drawSelected);
				writer.Write(discardSelected);
			} finally {
				// Closing the writer flushes it; the stream's bytes are read afterwards with
				// ToArray.
				writer.Close();
			}
			return stream.ToArray();
		}
		
		/// <summary>
		/// Reads back what Save wrote, in the same order; a player count outside 2 to 4 throws from
		/// the constructor.
		/// </summary>
		public static Game Load(Stream s) {
			BinaryReader reader = new BinaryReader(s);
			try {
				//# read difficulty #
				GameDifficulty dif = (GameDifficulty)reader.ReadInt32();
				//# read number of players #
				int num = reader.ReadInt32();
				//# game object #
				Game result = new Game(num, dif);
				//#read players#
				for(int i=0; i<num; i++) {
					result.players[i].Load(reader);
				}
				//#read various data#
				result.turnPlayerIndex = reader.ReadInt32();
				result.turnWinPlayerIndex = reader.ReadInt32();
				result.isRacko = reader.ReadBoolean();
				//read draw pile
				int count = reader.ReadInt32();
				result.drawPile = new LinkedList<int>();
				for(int i=0; i<count; i++) {
					result.drawPile.AddLast(reader.ReadInt32());
				}
				//read discard pile
				count = reader.ReadInt32();
				result.discardPile = new LinkedList<int>();
				for(int i=0; i<count; i++) {
					result.discardPile.AddLast(reader.ReadInt32());
				}
				result.finished = reader.ReadBoolean();
				result.endTurn = reader.ReadBoolean();
				result.drawSelected = reader.ReadBoolean();
				result.discardSelected = reader.ReadBoolean();
				//
				return result;
			} finally {
				// Closing the reader also closes the stream passed in.
				reader.Close();
			}
		}
	}
}
