/*
 * Plain serializable record of a world clock reply, holding its fields as public values with no
 * behaviour.
 */
using UnityEngine;

namespace LanleRex
{
	[System.Serializable]
	public class WorldClock {
		public string currentDateTime;
		public string utcOffset;
		public string dayOfTheWeek;
		public string timeZoneName;
		public long currentFileTime;
		public string ordinalDate;
		public string serviceResponse;
	}
}
