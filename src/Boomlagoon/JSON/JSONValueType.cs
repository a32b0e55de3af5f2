using System;

namespace Boomlagoon.JSON {
    /// <summary>
    /// The types of value that can be contained in a <see cref="JSONValue"/> object.
    /// </summary>
    public enum JSONValueType 
    {
        /// <summary>
        /// Names the kind of value held. Null stands for a JSON null value.
        /// </summary>
        String,
        Number,
        Object,
        Array,
        Boolean,
        Null
    }
}
