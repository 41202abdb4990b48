/*
 * Appends timestamped messages to a growable static array of [timestamp, message] pairs, with
 * logCount marking the next free row. Log grows the array by 20 rows when it is full, then fills
 * the row under a lock. The getters return the live array or its rows, so rows at or beyond
 * logCount are null or stale. Clear swaps in a fresh 20-row array and resets the count.
 */
using UnityEngine;
using System;
using System.Text;

/**
 * 
 * This class is intended to be used as a way to log information 
 * from inside your code. This is used in the Performance monitor
 * class to draw all logged message in a text box 
 * 
 */
public static class Logger {
	
	private static StringBuilder timeBuilder; //String builder used to build time stamp
	
	private static string[][] logData = new string[20][]; //Array of of time stamps[by index][0] and message[by index][1]
	private static int logCount = 0;
	private static readonly object logLock = new object(); //Guards logData and logCount, which Log replaces and moves
	
	/**
	 * Log something
	 */
	public static void Log(object msg){
		
		// One builder is reused for every entry, and it is only filled inside the lock below.
		if(timeBuilder == null)
			timeBuilder = new StringBuilder();
			
		
		//Append log
		lock(logLock){
			//Expand log if it is to small
			if(logCount >= logData.Length){
				string[][] grownLogData = new string[logData.Length + 20][];
				
				logData.CopyTo(grownLogData, 0);
				
				logData = grownLogData;
			}
			
			//Build time stamp 
			timeBuilder.Length = 0;
			// Fields are not zero-padded, so 9:05:03.042 is written as "[9:5:3.42] ".
			timeBuilder.Append("[");
			timeBuilder.Append(DateTime.Now.Hour);
			timeBuilder.Append(":");
			timeBuilder.Append(DateTime.Now.Minute);
			timeBuilder.Append(":");
			timeBuilder.Append(DateTime.Now.Second);
			timeBuilder.Append(".");
			timeBuilder.Append(DateTime.Now.Millisecond);
			timeBuilder.Append("] ");
			//endBuild
			
			if(logData[logCount] == null)
				logData[logCount] = new string[2];
			
			logData[logCount][0] = timeBuilder.ToString();
			// A null msg throws here, after the stamp is built and before logCount moves.
			logData[logCount][1] = msg.ToString();

			logCount++;
		}
	}
	
	/**
	 * Clear Log data
	 */
	public static void Clear(){	
		lock(logLock){
			logData = new string[20][];
			logCount = 0;
		}
	}
	
	/**
	 * Get the log
	 */
	public static string[][] GetLog(){
		lock(logLock){
			return logData;
		}
	}
	
	/**
	 * Get the log at index
	 */
	public static string[] GetLog(int i){
		lock(logLock){
			return logData[i];
		}
	}

	/**
	 * Get log by j at index i
	 *  j = 0 for time stamp
	 *  j = 1 for the log message
	 */
	public static string GetLog(int i, int j){
		lock(logLock){
			return logData[i][j];
		}
	}

	/** 
	 * Get the log Count
	 */
	public static int GetLogCount(){
		lock(logLock){
			return logCount;
		}
	}

	/** 
	 * Get the size of the log
	 */
	public static int GetLogSize(){
		lock(logLock){
			return logData.Length;
		}
	}
}
