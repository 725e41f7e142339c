using System;
using System.Collections.Generic;
using System.IO;

namespace PocketRackO.Engine {
	/**
	 * Игрок (человек или ИИ).
	 */
	public class Player {
		
		//Карты на руках
		private readonly int[] hand = new int[10];
		
		//Выбранная позиция
		private int selected = -1;
		
		//Флаг человека
		private bool isHuman;
		
		//Очки общие
		private int totalScore = 0;
		
		//Очки за последний раунд
		private int lastRoundScore = 0;
		
		private readonly Memory memory;
		
		private readonly Strategy strategy;
		
		/**
		 * Инициализация объекта.
		 * @param max Макс. число на руке
		 */
		public Player(int max, GameDifficulty difficulty) {
			memory = new Memory(max);
			strategy = new IntervalStrategy(memory, difficulty);
		}
		
		//Игра карты на руку.
		internal void Play(int number, int i) {
			hand[i] = number;
			strategy.Play(number, i);
		}
		
		/**
		 * Куда может встать такая карта?
		 *  @param number       Карта
		 *  @param isDiscard    Является сброшенной
		 *  @return Индекс в руке, куда можно встать, -1 не может
		 */
		public int CanPlay(int number, bool isDiscard) {
			// The strategy takes 0 for the discard and 1 for a drawn card; it returns a hand index
			// or -1.
			return strategy.Evaluate(number, isDiscard ? 0 : 1);
		}
		
		/**
		 * Является ли человеком.
		 */
		public bool IsHuman {
			get {return isHuman;}
			set {isHuman = value;}
		}
		
		/**
		 * Возвращает кол-во подряд идущих в РАККО.
		 */
		public int InRackoCount {
			get {
				// Counts cards in rising order from the left until the first drop; a fully sorted
				// hand gives 10.
				int inrackcount = 1;
				for(int i=0; i<hand.Length-1; i++) {
					if(hand[i] > hand[i+1]) {
						break;
					}
					inrackcount++;
				}
				return inrackcount;
			}
		}
		
		/**
		 * Очки за прошлый раунд.
		 */
		public int LastRoundScore {
			get {return lastRoundScore;}
			set {lastRoundScore = value;}
		}
		
		/**
		 * Возвращает максимальный интервал.
		 */
		public Interval PerfectInterval {
			get {
				//ищем в списке из интервалов
				List<Interval> intervals = new List<Interval>();
				// Scans for runs where each card is exactly one more than the one before; j ends
				// on the last card of the run and the next scan starts after it.
				for(int i=0,j=0; i<9; i=j+1) {
					j = i;
					while(j<9 && hand[j+1]-hand[j] == 1) {
						j++;
					}
					// j minus i above one means at least three cards, so runs of two are ignored.
					if(j - i > 1) {
						intervals.Add(new Interval(i, j));
					}
				}
				if(intervals.Count == 0)
					return null;
				//выделить макс.
				int maxIndex = 0;
				for(int i=1; i<intervals.Count; i++) {
					// Strictly greater keeps the leftmost run when two are equally long.
					if(intervals[i].Length > intervals[maxIndex].Length) {
						maxIndex = i;
					}
				}
				return intervals[maxIndex];
			}
		}

		/**
		 * Полное тестирование на РАККО.
		 */
		public bool IsRackO {
			get {
				// Equal neighbours also count as sorted here, though dealt cards never repeat.
				for(int i=0; i<hand.Length-1; i++) {
					if(hand[i] > hand[i+1]) {
						return false;
					}
				}
				return true;
			}
		}
		
		/**
		 * Итоговая сумма.
		 */
		public int TotalScore {
			get {return totalScore;}
			set {totalScore = value;}
		}
		
		/**
		 * Получение карт в руке по индексу.
		 */
		public int this[int index] {
			get {
				if(index < 0 || index >= hand.Length)
					throw new IndexOutOfRangeException();
				return hand[index];
			}
			set {
				if(index < 0 || index >= hand.Length)
					throw new IndexOutOfRangeException();
				hand[index] = value;
			}
		}
		
		/**
		 * Выбранное место, -1 - не выбрано.
		 */
		public int Selected {
			get {return selected;}
			set {selected = value;}
		}
		
		/**
		 * Инициализация руки картами.
		 */
		public void InitializeHand(params int[] hand) {
			// Copies exactly ten cards, so a shorter array throws; the strategy receives the
			// caller's array.
			Array.Copy(hand, this.hand, 10);
			this.strategy.Initialize(hand);
		}
		
		//Сохранение в поток.
		internal void Save(BinaryWriter w) {
			foreach(int i in hand) {
				w.Write(i);
			}
			w.Write(selected);
			w.Write(isHuman);
			w.Write(totalScore);
			w.Write(lastRoundScore);

			//save memory
			this.memory.Save(w);
			//save strategy
			this.strategy.Save(w);
		}
		
		//Загрузка из потока.
		internal void Load(BinaryReader r) {
			for(int i=0; i<hand.Length; i++) {
				hand[i] = r.ReadInt32();
			}
			selected = r.ReadInt32();
			isHuman = r.ReadBoolean();
			totalScore = r.ReadInt32();
			lastRoundScore = r.ReadInt32();
			
			//load memory
			this.memory.Load(r);
			//load strategy
			this.strategy.Load(r);
		}
	}
}
