/*
 * Keeps up to 32 named Stopwatch instances in two parallel static arrays, where the slot index
 * ties a name to its watch. Start reuses the slot already holding a matching name, else the first
 * empty slot, else overwrites slots round-robin. Stop and GetElapsedTime look the name up the same
 * way. Null or empty names fall back to "Timer", and an empty string marks a slot as free after
 * Clear.
 */
using UnityEngine;
using System.Diagnostics;

/**
 * 
 * This class is intended to be used as a way to calculate 
 * the performance of code you are creating. This class 
 * does not create a time unit value. This class provides 
 * a means to tokenize parts of your code, start the Timer, 
 * then end it.
 * 
 * The value is calculated using System.Diagnostics.StopWatch
 * 
 */
public static class CodeTimer {
	private static string[] timerNames = new string[32]; //This array holds the name of the stopwatches being used
	private static Stopwatch[] timerWatches = new Stopwatch[32]; //This array holds the stopwatiches

	/// <summary>
	/// This is the next slot to overwrite once every slot is named; it cycles 0 to 31 and is shared
	/// by all callers.
	/// </summary>
	private static int startIndex = 0;

	public static void Start(){
		Start("Timer");
	}

	public static void Stop(){
		Stop("Timer");
	}

	/**
	 * Start the Timer
	 */
	public static void Start(string timerName){

		//Set the timer name if the name is null
		if(timerName == null || timerName == string.Empty)
			timerName = "Timer";

		//Check if timer name already exits
		int index = FindIndexOfTimer(timerName);

		//Search for empty slots in timerNames
		if(index == -1){
			lock(timerNames){
				for(int i = 0; i < timerNames.Length; i++){
					if(timerNames[i] == null || timerNames[i] == string.Empty){
						index = i;
						break;
					}
				}
			}
		}

		//If we did not find a empty timer name slot then start to recyle them
		if(index == -1){
			index = startIndex;

			startIndex++;

			if(startIndex >= 32){
				startIndex = 0;
			}
		}

		//Assign name and Start timer
		lock(timerNames){
			timerNames[index] = timerName;
		}

		//Start timer
		lock(timerWatches){
			// A reused slot's watch is reset rather than replaced, so restarting a name counts
			// again from zero.
			if(timerWatches[index] == null)
				timerWatches[index] = new Stopwatch();
			else
				timerWatches[index].Reset();

			timerWatches[index].Start();
		}
	}

	/**
	 * Stop the Timer
	 */
	public static void Stop(string timerName){
		if(timerName == null || timerName == string.Empty)
			timerName = "Timer";

		//Check if timer name exits
		int index = FindIndexOfTimer(timerName);

		// An unknown name is ignored; a stopped watch keeps its elapsed value until the name is
		// started again or Clear runs.
		lock(timerWatches){
			if(index != -1)
				if(timerWatches[index] != null)
					timerWatches[index].Stop();
		}
	}

	/**
	 * Find the index of a timer
	 */
	private static int FindIndexOfTimer(string timerName){
		lock(timerNames){
			for(int i = 0; i < timerNames.Length; i++){
				if(timerNames[i] != null)
					if(timerNames[i] == timerName){
						return i;
					}
			}
		}

		return -1;
	}

	/**
	 * Set the max timer count to i
	 */
	public static void SetMaxTimerCount(int i){
		string[] names = new string[i];
		Stopwatch[] watches = new Stopwatch[i];

		// CopyTo throws unless i is at least the current length, so this can only grow the arrays.
		timerNames.CopyTo(names, 0);
		timerWatches.CopyTo(watches, 0);

		timerNames = names;
		timerWatches = watches;
	}

	/**
	 * Get all the timer names
	 */
	public static string[] GetNames(){
		lock(timerNames){
			return timerNames;
		}
	}

	/**
	 * Get the elapsed time by name
	 */
	public static float GetElapsedTime(string timerName){
		if(timerName == null || timerName == string.Empty)
			timerName = "Timer";

		//Find index in timer name cache
		int index = FindIndexOfTimer(timerName);

		if(index != -1){
			float elapsed;
			
			lock(timerWatches)
			{	
				// The whole milliseconds elapsed, minutes included: 1 min 1.25 s gives 61250. An
				// unknown name returns -1.
				elapsed = timerWatches[index].ElapsedMilliseconds;
			}
			
			return elapsed;
		}

		return -1;
	}

	/**
	 * Get the watches
	 */
	public static Stopwatch[] GetWatches(){
		lock(timerWatches){
			return timerWatches;
		}
	}

	/**
	 * Clear all the timer data
	 */
	public static void Clear(){
		//Clear data
		for(int i = 0; i < timerNames.Length; i++){
			timerNames[i] = string.Empty;

			if(timerWatches[i] != null)
			   timerWatches[i].Reset();
		}
	}
}
