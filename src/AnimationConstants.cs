/*
 * Shared animation timings that animation code elsewhere reads by name. They are public static
 * fields, not const, so a write at runtime changes the value for every later reader.
 */
using UnityEngine;

public static class AnimationConstants
{
	/// <summary>
	/// Unit is not fixed here; callers treat these as durations passed to their tweens or waits.
	/// </summary>
	public static float INVERT_DURATION = 1f;
	public static float TRANSITION_DURATION = 0.43f;

	public static float MENU_SHOW_DURATION = 0.25f;
	public static float MENU_HIDE_DURATION = 0.2f;

	public static float TIP_MOVEMENT_DURATION = 0.03f;
	public static float TILE_TELEPORT_ANIMATION = 1.75f;
	public static float TIP_TELEPORT_DURATION = 0.25f;

	public static float TILE_COLOR_DURATION = 0.35f;
	public static float TILE_WIN_DURATION = 0.75f;
	public static float SCREENSHOT_TRANSIT_DURATION = 1f;
	public static float IMPOSSIBLE_MOVE_DURATION = 0.3f;

	public static float REWARDED_LEVEL_BANNER_SHOW = 0.3f;

	public static float TIP_CTA_DURATION = 0.625f;

	public static float HINT_ANIMATION1_DURATION = 0.45f;
	public static float HINT_ANIMATION2_DURATION = 0.45f;
	public static float HINT_DEPTHWAYS_DURATION = 0.45f;

	public static float TRAIL_WIN_TIME = 0.05f;
}
