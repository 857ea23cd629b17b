/*
 * Serializable record of the animation events on a clip. It keeps each event's time, frame number,
 * callback name and send options, and turns a record back into a Unity AnimationEvent either from
 * the stored time or from the frame at a clip's frame rate.
 */
using System;
using UnityEngine;

public class AnimationEventsHelper : MonoBehaviour_CustomBase {
	public AnimationClip animationClip;
	public AnimationClip originalAnimationClip;
	public AnimationEventData[] animationEventsData;
	public bool overrideWithDefaultMessageOptions = true;
	public SendMessageOptions default_sendMessageOptions = SendMessageOptions.DontRequireReceiver;
	[Serializable]
	public class AnimationEventData {
		public float time;
		public int frame;
		public string functionName;
		public SendMessageOptions messageOptions = SendMessageOptions.DontRequireReceiver;

		public AnimationEventData(AnimationEvent animationEvent, AnimationClip animationClip) {
			time = animationEvent.time;
			// The frame is the time scaled by the clip's frame rate and rounded, so 0.5 s at 30
			// fps gives frame 15.
			frame = Mathf.RoundToInt(animationEvent.time * animationClip.frameRate);
			functionName = animationEvent.functionName;
			messageOptions = animationEvent.messageOptions;
		}

		public AnimationEventData(float newTime = 0, int newFrame = 0, string newFunctionName = "") {
			time = newTime;
			frame = newFrame;
			functionName = newFunctionName;
		}

		public AnimationEvent CreateAnimationEventBasedOnTime() {
			AnimationEvent ae = new AnimationEvent();
			ae.time = time;
			ae.functionName = functionName;
			ae.messageOptions = messageOptions;
			return ae;
		}

		public AnimationEvent CreateAnimationEventBasedOnFrame(AnimationClip animationClip) {
			AnimationEvent ae = new AnimationEvent();
			// Float division, so frame 15 at 30 fps becomes 0.5 s; the result follows the frame if
			// the clip's rate has changed.
			ae.time = frame / animationClip.frameRate;
			ae.functionName = functionName;
			ae.messageOptions = messageOptions;
			return ae;
		}
	}
}
