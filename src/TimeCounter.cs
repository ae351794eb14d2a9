/*
 * Shows a per-level countdown in a UI text and lowers it by one second each second until it reads
 * 0:00. Start writes the starting time for the saved level, then splits it into minute and second
 * strings. Each tick, Counter has MinutesSeconds update those strings and rewrite the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{
	public Text timeText;

	private string minutesString;
	private string secondsString;

	// Use this for initialization
	void Start ()
	{
		// The saved level is offset by one, so level 1 selects case 0 (3:30).
		SetLevelTime (PlayerPrefs.GetInt ("level") - 1);

		string[] split = timeText.text.Split (new char[] { ':' });
		minutesString = split [0];
		secondsString = split [1];

		if (!timeText.text.Contains ("0:00"))
			InvokeRepeating ("Counter", 1f, 1f);
	}

	void Counter ()
	{
		if (!timeText.text.Contains ("0:00"))
			MinutesSeconds (minutesString, secondsString);
		else if (timeText.text.Contains ("0:00"))
			CancelInvoke ("Counter");
	}

	void MinutesSeconds (string minutes, string seconds)
	{
		// At a whole minute the seconds wrap, so 4:00 becomes 3:59.
		if (seconds.Contains ("00")) {
			seconds = 59.ToString ();
			minutes = (int.Parse (minutes) - 1).ToString ();
			minutesString = minutes;
			secondsString = seconds;
		} else
			secondsString = (int.Parse (seconds) - 1).ToString ();

		// Pads single digits, so 10 seconds minus one shows as 09.
		if (secondsString.Length == 1)
			secondsString = 0 + secondsString;

		timeText.text = minutesString + ":" + secondsString;
	}

	void SetLevelTime (int levelID)
	{
		switch (levelID) {
		case 0:
			timeText.text = "3:30";
			break;
		
		case 1:
			timeText.text = "4:00";
			break;

		case 2:
			timeText.text = "4:30";
			break;

		case 3:
			timeText.text = "4:30";
			break;

		case 4:
			timeText.text = "4:30";
			break;

		case 5:
			timeText.text = "5:00";
			break;

		case 6:
			timeText.text = "5:30";
			break;

		case 7:
			timeText.text = "6:00";
			break;

		case 8:
			timeText.text = "7:30";
			break;

		case 9:
			timeText.text = "8:30";
			break;
		}
	}
}
