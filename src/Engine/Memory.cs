/*
 * Keeps a fixed upper bound and a list of remembered numbers in insertion order. Duplicates are
 * allowed, Remove drops only the first match, and Values returns a copy of the list.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace PocketRackO.Engine
{
	public class Memory
	{
		private readonly int max;
		private readonly List<int> values = new List<int>();
		
		public Memory(int max)
		{
			this.max = max;
		}
		
		public int Max
		{
			get { return max; }
		}
		
		public int[] Values
		{
			get { return values.ToArray(); }
		}
		
		public void Add(int number)
		{
			values.Add(number);
		}
		
		public bool Remove(int number)
		{
			return values.Remove(number);
		}
		
		public void Clear()
		{
			values.Clear();
		}
		
		/// <summary>
		/// The count goes first so that Load knows how many values to read back.
		/// </summary>
		internal void Save(BinaryWriter w)
		{
			w.Write(values.Count);
			foreach(int value in values)
			{
				w.Write(value);
			}
		}
		
		internal void Load(BinaryReader r)
		{
			values.Clear();
			int count = r.ReadInt32();
			for(int i = 0; i < count; i++)
			{
				values.Add(r.ReadInt32());
			}
		}
	}
}
