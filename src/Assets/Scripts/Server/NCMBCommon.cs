/*
 * Static helpers for saving NCMB objects and tracking their progress: pending-send and
 * pending-receive counters plus an error flag, read through IsSending, IsReceiving and IsError and
 * cleared by ResetErrorInfo.
 */
using UnityEngine;
using System.Threading;


public class NCMBCommon : MonoBehaviour {

	public enum ErrorInfo {
		None,
		SendingError,
		ReceiveingError,
	}

	static private readonly int TimeOut = 60000;
	static private readonly int TimeOutCheck = 200;
	/// <summary>
	/// Value written into the send counter on failure, so IsSending stays true until
	/// ResetErrorInfo.
	/// </summary>
	static private readonly int ErrorCount = -9999;

	static private int timeOutCount;
	static private int sendDataCount;
	static private int receiveDataCount;
	static private ErrorInfo errorInfo;


	static public ErrorInfo GetErrorInfo {  get { return errorInfo; } }

	static public void ResetErrorInfo()
	{
		errorInfo = ErrorInfo.None;
		receiveDataCount = 0;
		sendDataCount = 0;
	}
	
	static public bool IsError()
	{
		if (errorInfo != ErrorInfo.None) return true;
		return false;
	}

	static public bool IsReachableNetwork()
	{
		// Only NotReachable counts as offline; every other reachability value, including unlisted
		// ones, returns true.
		switch (Application.internetReachability){
		case NetworkReachability.NotReachable:
			return false;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			return true;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			return true;
		default:
			return true;
		}

	}






	void Start () {
	
	}
	
	void Update () {
	
	}



	static public bool IsReceiving()
	{
		if (receiveDataCount != 0) return true;
		return false;
	}

	static public bool IsSending()
	{
		if (sendDataCount != 0) return true;
		return false;
	}

	static private bool IsObjectId(NCMB.NCMBObject[] ncmbObject)
	{
		for (int i = 0; i < ncmbObject.Length; ++i)
		{
			if (ncmbObject[i].ObjectId == null) return false;
		}
		return true;
	}

	static private void WaitObjectId(NCMB.NCMBObject[] ncmbObject)
	{
		timeOutCount = 0;
		// Blocks the calling thread, checking every 200 ms until all objects have an ObjectId or
		// 60000 ms pass (at most 300 checks); on timeout it returns without reporting it.
		while (!IsObjectId(ncmbObject))
		{
			Thread.Sleep(TimeOutCheck);
			timeOutCount += TimeOutCheck;
			if (timeOutCount >= TimeOut) break;
		}
	}

	static private void WaitObjectId(NCMB.NCMBObject ncmbObject)
	{
		timeOutCount = 0;
		while (ncmbObject.ObjectId == null)
		{
			Thread.Sleep(TimeOutCheck);
			timeOutCount += TimeOutCheck;
			if (timeOutCount >= TimeOut) break;
		}
	}

	static private void SetVector(ref NCMB.NCMBObject sendObject, string key, int[] vector)
	{
		// Stores the first three entries as key_x, key_y and key_z; the array needs at least three
		// elements.
		sendObject[key + "_x"] = vector[0];
		sendObject[key + "_y"] = vector[1];
		sendObject[key + "_z"] = vector[2];
	}

	static private void SendData(ref NCMB.NCMBObject sendData)
	{
		// When offline, the send is dropped without changing the counters or the error flag.
		if (!IsReachableNetwork()) return;
		sendDataCount++;
		sendData.SaveAsync((NCMB.NCMBException e) => 
		{
			if (e != null)
			{
				// After a failure the count jumps to -9999; a later successful callback decrements
				// it to -9998, so the count stays nonzero.
				sendDataCount = ErrorCount;
				errorInfo = ErrorInfo.SendingError;
				Debug.LogError("データの送信に失敗しました");
			}
			else                                                                                 
			{
				sendDataCount--;
			}
		});
	}
}
