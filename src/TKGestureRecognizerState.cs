using UnityEngine;

#if TK_USE_GAMECENTER
#endif


///<summary>
///An enumeration of the basic gesture recognizer states. Subclasses may store additional states as needed.
///Any subclasses specific states should start at gestureRecognizerStateRecognized+1.
///
///UIGestureRecognizerStatePossible			A recognizer begins in this state, where it waits for an event.
///UIGestureRecognizerStateBegan			A recognizer transitions to this state when it detects that its gesture is starting.
///UIGestureRecognizerStateFailedOrEnded		Depending on whether a recognizer has previously recognized its gesture, it transitions to either this state or the Ended state when it determines that the recognition sequence has finished.
///UIGestureRecognizerStateRecognizedAndStillRecognizing	A recognizer in the Began state transitions to this state when it recognizes that its gesture has progressed (in the case of a continuous gesture), or it has completed its sequence (in the case of a discreet gesture).
///UIGestureRecognizerStateRecognized		A recognizer in the Changed state transitions to this state when it determines its sequence of touches constitutes a valid instance of its gesture.
///</summary>
///<remarks>
///Some specific gesture recognizer subclasses have traits or trait sets that specify behaviors in more depth.
///If a gesture recognizer subclass reports that it has the discrete trait, it passes directly through the Began state to the appropriate terminal state.
///If it has the continuous trait, it transitions to the Began state when it first recognizes the gesture and to the Changed state for updates.
///Either way, it eventually reaches an appropriate terminal state. 
///
/// - Discrete recognizers
///		Recognize a gesture that occurs at a specific time, such as a tap, swipe, or pinch gesture. The gesture sends an action message only once when the recognizer recognizes the full gesture.
///
///- Continuous recognizers
///		Begin recognizing a gesture when a finger or fingers iniitally touch the screen and send an action message at specific timing intervals as the gesture progresses (they transition to the Changed state until the gesture ends or the recognizer determines that the gesture can never be recognized). Continuous gestures, such as panning or zooming, are gestures that occur over time.
///
///Either a continuous or a discrete gesture recognizer can call the reset method to force itself to transition to the UIGestureRecognizerStatePossible state.
///
///For more, please see UIGestureRecognizer.html
///</remarks>
public enum TKGestureRecognizerState{
	Possible=0, 
	Began, 
	FailedOrEnded, 
	RecognizedAndStillRecognizing, 

	Recognized=4, 
};
