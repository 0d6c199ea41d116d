using UnityEngine;

/// <summary>
/// Plus button annotation enumeration
/// </summary>
public enum AN_PlusBtnAnnotation {
	/// <summary>
	/// NONE is 0, so a field that is never set shows no annotation.
	/// </summary>
	ANNOTATION_NONE = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
};
