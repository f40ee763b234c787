/*
 * Bit-flag swipe directions: Left is 1, Right 2, Up 4 and Down 16, so Vertical is 4|16 = 20.
 */
namespace Prime31 {
    public enum SwipeDirection {
        Left        = 1 << 0,
        Right       = 1 << 1,
        Up          = 1 << 2,
        Down        = 1 << 4,
        Horizontal  = Left | Right,
        Vertical    = Up | Down,
        All         = Horizontal | Vertical
    }
}
