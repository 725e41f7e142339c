/*
 * Holds the user's language id, difficulty and animation speed.
 */
using PocketLib.Profile;
using PocketRackO.Engine;

namespace PocketRackO
{
	public class Options
	{
		public string Language
		{
			get { return languageId; }
			set { languageId = value; }
		}
		
		public GameDifficulty Difficulty
		{
			get { return difficulty; }
			set { difficulty = value; }
		}
		
		public int AnimationSpeed
		{
			get { return animationSpeed; }
			set
			{
				animationSpeed = value;
				// Any speed outside 1 to 5 is stored as 3; before the first set, the getter
				// returns the field's default of 0.
				if(animationSpeed < 1 || animationSpeed > 5)
				{
					animationSpeed = 3;
				}
			}
		}
		
		private string languageId;
		private GameDifficulty difficulty;
		private int animationSpeed;
	}
}
