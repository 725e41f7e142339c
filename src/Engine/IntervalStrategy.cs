/*
 * Decides where a computer player places a drawn number in a ten-slot hand by giving each slot a
 * target range and locking any slot whose card lies in its range. Ranges begin as near-equal
 * slices of 1..memory.Max. After each lock, the unlocked slots between locks are re-sliced from
 * the gaps between locked values, and this repeats until no new lock appears. Evaluate takes a
 * slot whose range holds the number, or, above EASY, trial-plays the number in every slot on a
 * copy and keeps the best Weight.
 */
using System;
using System.IO;
using System.Text;

namespace PocketRackO.Engine
{
	public class IntervalStrategy : Strategy
	{
		public IntervalStrategy(Memory memory, GameDifficulty difficulty)
			: base(memory)
		{
			this.difficulty = difficulty;
			InitializeIntervals();
		}
		
		public Interval this[int index]
		{
			set { intervals[index] = value; }
			get { return intervals[index]; }
		}
		
		public int[] Hand
		{
			get
			{
				int[] hand = new int[10];
				for(int i = 0; i < 10; i++)
				{
					hand[i] = this.hand[i].Value;
				}
				return hand;
			}
		}
		
		public Number GetHand(int index)
		{
			return hand[index];
		}
		
		private void InitializeIntervals()
		{
			// Example: Max 65 gives 6 per slot with 5 left over, so the first five slots get one
			// more: [1,7], [7,14], [14,21]. Each range starts one below the previous end, so
			// neighbours share that value.
			int numbersPerInterval = (memory.Max / 10);
			int remaining = memory.Max - 10 * numbersPerInterval;
			int point = 1;
			for(int i = 0; i < 10; i++)
			{
				intervals[i] = new Interval((point == 1) ? 1 : point - 1, point + numbersPerInterval - 1);
				point += numbersPerInterval;
				if(remaining-- > 0)
				{
					intervals[i].Max += 1;
					point += 1;
				}
			}
		}
		
		public override void Initialize(params int[] hand)
		{
			InitializeHand(hand, true);
		}
		
		public void InitializeHand(int[] hand, bool initializeIntervals)
		{
			if(hand.Length == 0 || hand.Length > 10)
			{
				throw new ArgumentException("Wrong hand: " + hand);
			}
			for(int i = 0; i < 10; i++)
			{
				this.hand[i] = new Number(hand[i]);
			}
			if(initializeIntervals)
			{
				InitializeIntervals();
				RecalculateIntervals();
			}
		}
		
		/// <summary>
		/// Only a newly locked slot sets updated, and each repeat adds at least one lock, so the
		/// recursion ends within ten rounds; a locked slot's range is pinned to its single value.
		/// </summary>
		public void RecalculateIntervals()
		{
			bool updated = false;
			for(int i = 0; i < 10; i++)
			{
				Number number = hand[i];
				Interval interval = intervals[i];
				if(interval.Contains(number.Value))
				{
					updated |= !number.IsLocked;
					interval.Min = interval.Max = number.Value;
					number.IsLocked = true;
				}
			}
			if(updated)
			{
				recalculateIntervalsByLocks();
				RecalculateIntervals();
			}
		}
		
		/// <summary>
		/// The -1 and 10 sentinels cover the run before the first lock and the run after the last;
		/// with no locks the whole hand is re-sliced over 1..memory.Max.
		/// </summary>
		public void recalculateIntervalsByLocks()
		{
			int x = -1;
			for(int i = 0; i < 10; i++)
			{
				if(hand[i].IsLocked)
				{
					recalculateIntervals(x, i);
					x = i;
				}
			}
			if(x < 9)
			{
				recalculateIntervals(x, 10);
			}
		}
		
		private void recalculateIntervals(int x, int y)
		{
			if(y - x < 2) // no intervals
			{
				return;
			}
			
			// Example: hand[2] locked at 20 and hand[6] at 40 give 3 slots over 21..39, which is
			// 19 values, 6 each with 1 left. Slots 3 to 5 get [20,27], [27,33] and [33,39]; the
			// spare value goes to the earliest slot.
			int count = (x == -1) ? y : y - x - 1;
			int currMin = (x == -1) ? 1 : hand[x].Value + 1;
			int currMax = (y == 10) ? memory.Max : hand[y].Value - 1;
			
			int cardsTotal = currMax - currMin + 1;
			int cards1 = cardsTotal / count;
			int cards2 = cardsTotal - cards1 * count;
			int l = (x == -1) ? 0 : x + 1;
			for(int i = 0; i < count; i++)
			{
				intervals[l + i].Min = (currMin == 1) ? 1 : currMin - 1;
				intervals[l + i].Max = currMin + cards1 - 1;
				currMin += cards1;
				if(cards2-- > 0)
				{
					intervals[l + i].Max += 1;
					currMin += 1;
				}
			}
		}
		
		/// <summary>
		/// Each lock adds 1000, which outweighs the other terms. Above EASY, a throwaway Player
		/// built from the hand values adds the round score, 5 per perfect-run length, 10 per
		/// shortest unlocked range and 10 per average range length. A shortest unlocked range of
		/// length 0 returns -1, and when every slot is locked no shortest-range term is added.
		/// </summary>
		protected override float calculateWeight()
		{
			const float lockedNumbersCountWeight = 1000;
			const float scoreWeight = 1;
			const float perfectRunWeight = 5;
			const float minIntervalWeight = 10;
			const float avgIntervalWeight = 10;
			
			float weight = 0;
			weight += lockedNumbersCountWeight * getLockedNumbersCount();
			if(difficulty > GameDifficulty.EASY)
			{
				Player player = new Player(memory.Max, difficulty);
				player.InitializeHand(Hand);
				weight += scoreWeight * getScore(player);
				weight += perfectRunWeight * getPerfectRun(player);
				int minInterval = getMinInterval();
				if(minInterval == 0)
				{
					return -1;
				}
				else if(minInterval > 0)
				{
					weight += minIntervalWeight * minInterval;
				}
				weight += avgIntervalWeight * getAvgInterval();
			}
			return weight;
		}
		
		public bool IsCorrect
		{
			get
			{
				int lastMax = -1;
				for(int i = 0; i < hand.Length; i++)
				{
					if(hand[i].IsLocked)
					{
						// A locked value of zero or less is not kept as a lower bound.
						if(lastMax > 0 && lastMax > hand[i].Value)
						{
							return false;
						}
						lastMax = hand[i].Value;
					}
				}
				return true;
			}
		}
		
		private float getAvgInterval()
		{
			float sum = 0;
			foreach(Interval interval in intervals)
			{
				sum += interval.Length;
			}
			return sum / 10;
		}
		
		/// <summary>
		/// Returns -1 when every slot is locked, and otherwise the length of the shortest range
		/// among unlocked slots.
		/// </summary>
		public int getMinInterval()
		{
			for(int i = 0; i < 10; i++)
			{
				if(!hand[i].IsLocked)
				{
					int min = intervals[i].Length;
					for(int j = i + 1; j < 10; j++)
					{
						if(!hand[j].IsLocked && intervals[j].Length < min)
						{
							min = intervals[j].Length;
						}
					}
					return min;
				}
			}
			return -1;
		}
		
		private int getPerfectRun(Player p)
		{
			Interval interval = p.PerfectInterval;
			if(interval == null)
			{
				return 0;
			}
			return interval.Length;
		}
		
		private int getScore(Player p)
		{
			return Game.calculateRoundScore(p, null);
		}
		
		private float getLockedNumbersCount()
		{
			int count = 0;
			foreach(Number number in hand)
			{
				if(number.IsLocked)
				{
					count++;
				}
			}
			return count;
		}
		
		/// <summary>
		/// Neighbouring ranges share a bound, so a number on that bound maps to the lower slot.
		/// </summary>
		private int getIntervalIndex(int number)
		{
			for(int i = 0; i < 10; i++)
			{
				Interval interval = intervals[i];
				if(interval.Contains(number))
				{
					return i;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// A number inside some range is placed without weighing. Otherwise a slot wins only if its
		/// trial weight strictly beats the current Weight, so ties give NOPLAY, as does a level of
		/// 0 or less or EASY difficulty.
		/// </summary>
		public override int Evaluate(int number, int level)
		{
			float bestWeight = Weight;
			int intervalIndex = getIntervalIndex(number);
			if(intervalIndex != -1)
			{
				return intervalIndex;
			}
			if(level > 0 && difficulty > GameDifficulty.EASY)
			{
				int bestIndex = -1;
				for(int i = 0; i < 10; i++)
				{
					float w = weight(i, number);
					if(w > bestWeight)
					{
						bestIndex = i;
						bestWeight = w;
					}
				}
				if(bestIndex != -1)
				{
					return bestIndex;
				}
			}
			return NOPLAY;
		}
		
		/// <summary>
		/// Works on a copy, so this strategy is unchanged. A play that leaves locked values out of
		/// order scores 0, so it cannot beat a current Weight of zero or more.
		/// </summary>
		private float weight(int index, int number)
		{
			IntervalStrategy trial = new IntervalStrategy(memory, difficulty);
			for(int i = 0; i < 10; i++)
			{
				trial.hand[i] = new Number(hand[i]);
				trial.intervals[i] = new Interval(intervals[i]);
			}
			trial.Play(number, index);
			if(!trial.IsCorrect)
			{
				return 0;
			}
			return trial.Weight;
		}
		
		/// <summary>
		/// The old card and its lock are discarded. Re-slicing the gaps first lets
		/// RecalculateIntervals lock other cards that now fall inside their narrowed ranges.
		/// </summary>
		public override void Play(int number, int i)
		{
			hand[i] = new Number(number);
			hand[i].IsLocked = true;
			intervals[i].Min = intervals[i].Max = number;
			recalculateIntervalsByLocks();
			RecalculateIntervals();
		}
		
		public override Strategy Clone()
		{
			IntervalStrategy strategy = new IntervalStrategy(memory, difficulty);
			strategy.hand = new Number[10];
			// Deep copy, so playing on the clone leaves this strategy unchanged.
			strategy.intervals = new Interval[10];
			for(int i = 0; i < 10; i++)
			{
				strategy.hand[i] = new Number(hand[i]);
				strategy.intervals[i] = new Interval(intervals[i]);
			}
			return strategy;
		}
		
		public override string ToString()
		{
			StringBuilder b = new StringBuilder();
			for(int i = 9; i >= 0; i--)
			{
				Number n = hand[i];
				Interval interval = intervals[i];
				b.Append("[").Append(interval.Min).Append(",").Append(interval.Max).Append("]");
				b.Append(" -> ").Append(n.Value);
				if(n.IsLocked)
				{
					b.Append("+");
				}
				b.Append("\r\n");
			}
			return b.ToString();
		}
		
		/// <summary>
		/// Writes ten range bound pairs, then ten value and lock pairs; Load reads in the same
		/// order, so the two must change together.
		/// </summary>
		internal override void Save(BinaryWriter w)
		{
			foreach(Interval interval in intervals)
			{
				w.Write(interval.Min);
				w.Write(interval.Max);
			}
			foreach(Number number in hand)
			{
				w.Write(number.Value);
				w.Write(number.IsLocked);
			}
		}
		
		internal override void Load(BinaryReader r)
		{
			for(int i = 0; i < intervals.Length; i++)
			{
				intervals[i] = new Interval(r.ReadInt32(), r.ReadInt32());
			}
			for(int i = 0; i < hand.Length; i++)
			{
				hand[i] = new Number(r.ReadInt32());
				hand[i].IsLocked = r.ReadBoolean();
			}
		}
		
		private Interval[] intervals = new Interval[10];
		private Number[] hand = new Number[10];
		private readonly GameDifficulty difficulty;
		
		public class Number
		{
			public Number(Number n)
			{
				this.value = n.value;
				this.locked = n.locked;
			}
			
			public Number(int value)
			{
				this.value = value;
				this.locked = false;
			}
			
			public int Value
			{
				get { return value; }
			}
			
			public bool IsLocked
			{
				get { return locked; }
				set { locked = value; }
			}
			
			public override string ToString()
			{
				return value + "" + (IsLocked ? "+" : "");
			}
			
			private readonly int value;
			private bool locked;
		}
	}
}
