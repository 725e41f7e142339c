/*
 * Closed integer range whose bounds can be moved after construction; Contains and Length both
 * count each end as inside.
 */
namespace PocketRackO.Engine
{
	public class Interval
	{
		public Interval(Interval i)
		{
			min = i.min;
			max = i.max;
		}
		
		public Interval(int min, int max)
		{
			this.min = min;
			this.max = max;
		}
		
		public int Min
		{
			get { return min; }
			set { min = value; }
		}
		
		public int Max
		{
			get { return max; }
			set { max = value; }
		}
		
		public int Length
		{
			// Example: [3,5] gives 3, and a range pinned to one value such as [4,4] gives 1.
			get { return max - min + 1; }
		}
		
		public bool Contains(int number)
		{
			return number >= min && number <= max;
		}
		
		public override string ToString()
		{
			return "[" + min + "," + max + "]";
		}
		
		private int min;
		private int max;
	}
}
