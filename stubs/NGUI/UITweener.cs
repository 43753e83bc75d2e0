// Stand-in for the NGUI 2.x UI library (Tasharen Entertainment): tweens. They run on real time,
// one fixed engine frame per Update whatever Time.timeScale is, so they also play during a pause.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
}

public abstract class UITweener : IgnoreTimeScale
{
	public float delay;
	public float duration = 1f;
	int mFrame = -1;

	/// <summary>Back to the start: the object takes its first value, and the delay runs again from
	/// the next Update.</summary>
	public void Reset()
	{
		mFrame = -1;
		Sample(0f);
	}

	void Update()
	{
		float t = (++mFrame * Time.frame - delay) / duration;
		if (t < 0f) return;
		if (t < 1f) { Sample(t); return; }
		Sample(1f);
		enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = factor < 1f ? Vector3.Lerp(from, to, factor) : to;
	}
}
