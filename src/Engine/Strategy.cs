using System;
using System.IO;

namespace PocketRackO.Engine
{
	/// <summary>
	/// Base for computer players that pick a rack slot for each drawn card.
	/// </summary>
	public abstract class Strategy
	{
		/// <summary>
		/// The memory is shared, not copied, so clones and trial strategies all see the same
		/// values.
		/// </summary>
		public Strategy(Memory memory)
		{
			this.memory = memory;
		}
		
		public abstract void Initialize(params int[] hand);
		
		/// <summary>
		/// Evaluates numbers.
		/// </summary>
		/// <param name="number">
		/// The number.
		/// </param>
		/// Possible values: between 1 and <see cref="memory.Max" />
		/// <param name="level">
		/// The level.
		/// </param>
		/// Possible values between 0 and 1.
		/// <returns>
		/// The index of number in the hand.
		/// Possible values: <see cref="Strategy.NOPLAY" /> or between 0 and 9 inclusive.
		/// </returns>
		public abstract int Evaluate(int number, int level);
		
		public abstract Strategy Clone();
		public abstract void Play(int number, int i);
		
		public float Weight
		{
			get { return calculateWeight(); }
		}
		
		protected abstract float calculateWeight();
		
		internal abstract void Save(BinaryWriter w);
		internal abstract void Load(BinaryReader r);

		/// <summary>
		/// Returned by Evaluate when the card should not be placed in any slot.
		/// </summary>
		public const int NOPLAY = -1;
		protected Memory memory;
	}
}
