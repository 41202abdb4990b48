/*
 * Shows CodeTimer and Logger in use: Start times a 1 ms sleep while a worker thread logs and times
 * 500 iterations of a 5 ms sleep, so both helpers are written from two threads at once.
 */
using UnityEngine;
using System.Threading;

/**
 * 
 * An example script to show how to use the 
 * CodeTimer and the Logging classes.
 * 
 */
public class PerfTest : MonoBehaviour {
	
	Thread thread;
	
	void Start () {
		CodeTimer.Start();
		CodeTimer.Start("Nested Timer2");
		
		thread = new Thread(Run);
		thread.Start();
		
		Thread.Sleep(1);
		
		CodeTimer.Stop("Nested Timer2");
		Logger.Log("After start call");
		
		CodeTimer.Stop();
	}

	private void Run(){
		Logger.Log("Start thread");
		CodeTimer.Start("Thread Total");
		
		for(int i = 0; i < 500; i++)
		{
			Logger.Log("Stuff inside loop");
			CodeTimer.Start("Thread loop");
			Thread.Sleep(5);
			CodeTimer.Stop("Thread loop");
		}
		
		CodeTimer.Stop("Thread Total");
		Logger.Log("End thread");
	}
}
