/*
 * Fills the IQ stats window from an IQDisplayData: best and current IQ, the level range shown as
 * "min-max", and play time broken into days, hours, minutes and seconds.
 */
using BI.Localization;
using UnityEngine;
using UnityEngine.UI;

public class IQWindow : TweenWindow {
	
	[SerializeField] private TextLocalizedWithArgument subtitleStats;
	[SerializeField] private Text bestScore;
	[SerializeField] private Text currentScore;
	[SerializeField] private Text levelInterval;
	[SerializeField] private Text time;
	/// <summary>
	/// These constants are seconds per day, hour and minute, so playTime is read as a count of
	/// seconds.
	/// </summary>
	private const long DAYS = 86400;
	private const long MINUTES = 60;
	private const long HOURS = 3600;

	public void Initialize(IQDisplayData data){

		bestScore.text = data.bestIQ + "";
		currentScore.text = data.currentIQ + "";
		levelInterval.text = data.minLevel + "-" + data.maxLevel;
		// Each unit is taken off in turn. For 90061 that leaves 3661 after 1 day, then 61 after 1
		// hour, giving "1d 1h 1m 1s ". The largest nonzero unit leads and smaller zero units still
		// show, so 3600 gives "1h 0m 0s ".
		long playTime = data.playTime;
		int days = (int)(playTime / DAYS);
		playTime -= days * DAYS;
		int hours = (int)(playTime / HOURS);
		playTime -= hours * HOURS;
		int minutes = (int)(playTime / MINUTES);
		playTime -= minutes * MINUTES;
		int seconds = (int) playTime;
		if(days > 0)
			time.text = days + "d " + hours + "h " + minutes + "m " + seconds + "s ";
		else if(hours > 0)
			time.text = hours + "h " + minutes + "m " + seconds + "s ";
		else if(minutes > 0)
			time.text = minutes + "m " + seconds + "s ";
		else
			time.text = seconds + "s ";
	}
}
