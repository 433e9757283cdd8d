// Stand-in for the Everyplay replay-recording SDK: always supported and ready, keeping the recording state, metadata and thumbnail count in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The SDK's scene object; its members are static, and each scene's instance starts them afresh.
/// </summary>
public class Everyplay : MonoBehaviour
{
	public static event Action<bool> ReadyForRecording;
	public static event Action<int> UploadDidStart;
	public static event Action WasClosed;

	private static bool recording;
	private static bool paused;
	private static int uploads;
	public static int thumbnails;
	public static Dictionary<string, object> metadata = new Dictionary<string, object>();

	private void Awake()
	{
		recording = false;
		paused = false;
		uploads = 0;
		thumbnails = 0;
		metadata.Clear();
	}

	private void Start()
	{
		ReadyForRecording(true);
	}

	public static bool IsSupported()
	{
		return true;
	}

	public static bool IsRecordingSupported()
	{
		return true;
	}

	public static bool IsReadyForRecording()
	{
		return true;
	}

	public static void StartRecording()
	{
		recording = true;
		paused = false;
	}

	public static void StopRecording()
	{
		recording = false;
		paused = false;
	}

	// A paused recording still counts as recording.
	public static void PauseRecording()
	{
		paused = true;
	}

	public static void ResumeRecording()
	{
		paused = false;
	}

	public static bool IsRecording()
	{
		return recording;
	}

	public static bool IsPaused()
	{
		return paused;
	}

	public static void TakeThumbnail()
	{
		thumbnails++;
	}

	public static void SetMetadata(string key, object value)
	{
		metadata[key] = value;
	}

	public static void PlayLastRecording()
	{
		Console.WriteLine("Everyplay: playing the last recording");
	}

	/// <summary>
	/// The player shares at once: the upload starts and the modal closes.
	/// </summary>
	public static void ShowSharingModal()
	{
		uploads++;
		UploadDidStart(uploads);
		WasClosed();
	}

	public static void Show()
	{
		WasClosed();
	}
}
