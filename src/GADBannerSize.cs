using UnityEngine;

public enum GADBannerSize {
	BANNER = 1, //(320 x 50, Standard Banner for Phones and Tablets)
	SMART_BANNER = 2, //(Screen width x 32|50|90, Smart Banner for Phones and Tablets)
	/// <summary>
	/// Unnumbered members continue from 2: FULL_BANNER is 3, LEADERBOARD 4 and MEDIUM_RECTANGLE 5.
	/// No member is 0.
	/// </summary>
	FULL_BANNER, //(468 x 60, IAB Full-Size Banner for Tablets)
	LEADERBOARD, //(728 x 90, IAB Leaderboard for Tablets)
	MEDIUM_RECTANGLE //(300 x 250, IAB Medium Rectangle for Tablets)
};
