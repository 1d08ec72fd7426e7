// Stand-in for NGUI: UITweener, the base of TweenPosition and TweenAlpha, played on the game clock.
using UnityEngine;
using AnimationOrTween;

public abstract class UITweener : MonoBehaviour {

	public enum Style {
		Once,
		PingPong,
	}

	public Style style = Style.Once;

	/// <summary>
	/// Seconds to wait, once played, before moving.
	/// </summary>
	public float delay = 0f;

	/// <summary>
	/// Seconds from one end to the other.
	/// </summary>
	public float duration = 1f;

	bool mStarted = false;
	float mStartTime = 0f;
	float mFactor = 0f;
	Direction mDirection = Direction.Forward;

	/// <summary>
	/// Advances on the game clock while enabled; a Once tween switches itself off at its end.
	/// </summary>
	protected void Update ()
	{
		float time = Time.time;

		if (!mStarted) {
			mStarted = true;
			mStartTime = time + delay;
		}

		if (time < mStartTime) return;

		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor += (int)mDirection * step;

		if (style == Style.PingPong) {
			if (mFactor > 1f) {
				mFactor = 1f - (mFactor - Mathf.Floor (mFactor));
				mDirection = (Direction)(-(int)mDirection);
			} else if (mFactor < 0f) {
				mFactor = -mFactor;
				mFactor -= Mathf.Floor (mFactor);
				mDirection = (Direction)(-(int)mDirection);
			}
		}

		bool done = style == Style.Once && (mDirection == Direction.Forward ? mFactor >= 1f : mFactor <= 0f);
		mFactor = Mathf.Clamp01 (mFactor);
		OnUpdate (mFactor);

		if (done) {
			enabled = false;
		}
	}

	/// <summary>
	/// Plays toward to (forward) or back toward from, from wherever the tween is now, from the next
	/// frame on. A stopped tween waits its delay again.
	/// </summary>
	void Play (bool forward)
	{
		mDirection = forward ? Direction.Forward : Direction.Reverse;
		if (!enabled) {
			enabled = true;
			mStarted = false;
		}
	}

	public void PlayForward ()
	{
		Play (true);
	}

	public void PlayReverse ()
	{
		Play (false);
	}

	/// <summary>
	/// Back to the start of the current direction (from when playing forward), shown at once; the
	/// delay applies again.
	/// </summary>
	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = mDirection == Direction.Forward ? 0f : 1f;
		OnUpdate (mFactor);
	}

	/// <summary>
	/// Applies the tween at factor (0 = from, 1 = to).
	/// </summary>
	protected abstract void OnUpdate (float factor);
}
