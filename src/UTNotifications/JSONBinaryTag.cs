/*
 * Numeric tags, 1 through 7, naming a JSON node kind: container or typed value.
 */
using System;

namespace UTNotifications {
    public enum JSONBinaryTag {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7,
    }
}
