using UnityEngine;

/// <summary>
/// Plus button size enumeration
/// </summary>
public enum AN_PlusBtnSize {
	/// <summary>
	/// SIZE_SMALL is 0, so it is the size of a field that is never set.
	/// </summary>
	SIZE_SMALL = 0,
	SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
	SIZE_STANDARD = 3
};
