/*
 * Outcomes of an in-app purchase resolution, where zero means success.
 */
using UnityEngine;

public enum GADInAppResolution {
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3
};
