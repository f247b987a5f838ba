using UnityEngine;		// for Debugging and logs
using System;			// For convert and Guid
using System.Text;		// For string builder

namespace Boomlagoon.JSON {
	/// <summary>
	/// Kind of value held by a parsed JSON node.
	/// </summary>
	public enum JSONValueType {
		String,
        Number,
        Object,
        Array,
        Boolean,
        Null,
 	}
}
