using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Easing curves for Animations.
/// </summary>
public enum EaseEffect
{
	linear,
	easeOutElastic,
}

/// <summary>
/// Tweens keyed by their GameObject: position, rotation, scale and counting GUIText numbers.
/// They advance every frame by Time.deltaTime, whether or not the target's components are
/// enabled.
/// </summary>
public static class Animations
{
	private enum eTWEEN_TYPE
	{
		Move,
		Rotate,
		Scale,
		IntValue,
	}

	private sealed class Tween
	{
		public GameObject	mTarget;
		public eTWEEN_TYPE	mType;
		public Vector3		mFrom;
		public Vector3		mTo;
		public int			miFrom;
		public int			miTo;
		public float		mfTime;
		public float		mfDelay;
		public float		mfElapsed;
		public bool			mbLocal;
		public EaseEffect	mEase;
		public int			miLoop;
		public bool			mbStartFromCurrent;
		public bool			mbPingPong;
		public System.Action mOnComplete;
		public bool			mbStarted;
		public bool			mbPaused;
		public bool			mbRemoved;
	}

	private static List<Tween>		mTweens = new List<Tween>();
	private static AnimationsDriver	mDriver = null;

	/// <summary>
	/// Moves go's position (localPosition when local) from from to to. loop -1 repeats for ever,
	/// n greater than 0 repeats n more times; pingPong goes to to and back to from before it
	/// completes; startFromCurrent starts from the current position instead of from.
	/// </summary>
	public static void Move(GameObject go, Vector3 from, Vector3 to, float time, float delay, bool local, EaseEffect ease,
		int loop = 0, bool startFromCurrent = false, bool pingPong = false, System.Action onComplete = null)
	{
		Add(go, eTWEEN_TYPE.Move, from, to, 0, 0, time, delay, local, ease, loop, startFromCurrent, pingPong, onComplete);
	}

	/// <summary>
	/// Turns go's euler angles from from to to; the options are as for Move.
	/// </summary>
	public static void Rotate(GameObject go, Vector3 from, Vector3 to, float time, float delay, EaseEffect ease,
		int loop = 0, bool startFromCurrent = false, bool pingPong = false, System.Action onComplete = null)
	{
		Add(go, eTWEEN_TYPE.Rotate, from, to, 0, 0, time, delay, false, ease, loop, startFromCurrent, pingPong, onComplete);
	}

	/// <summary>
	/// Scales go's localScale from from to to.
	/// </summary>
	public static void Scale(GameObject go, Vector3 from, Vector3 to, float time, float delay, EaseEffect ease)
	{
		Add(go, eTWEEN_TYPE.Scale, from, to, 0, 0, time, delay, false, ease, 0, false, false, null);
	}

	/// <summary>
	/// Counts the GUIText on go from one whole number to the other.
	/// </summary>
	public static void IntValueUpdater(GameObject go, int from, int to, float time, float delay)
	{
		Add(go, eTWEEN_TYPE.IntValue, Vector3.zero, Vector3.zero, from, to, time, delay, false, EaseEffect.linear, 0, false, false, null);
	}

	/// <summary>
	/// Drops go's tweens without completing them.
	/// </summary>
	public static void StopAnimation(GameObject go)
	{
		List<Tween> aTweens = mTweens;
		for (int i = aTweens.Count - 1; i >= 0; i--)
		{
			if (object.ReferenceEquals(aTweens[i].mTarget, go))
			{
				aTweens[i].mbRemoved = true;
				aTweens.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Sets go's tweens to their end values (from for pingPong) and runs their callbacks.
	/// </summary>
	public static void StopAnimationWithCompletion(GameObject go)
	{
		List<Tween> aTweens = mTweens;
		List<Tween> aStopped = new List<Tween>();
		for (int i = 0; i < aTweens.Count; i++)
		{
			if (object.ReferenceEquals(aTweens[i].mTarget, go))
			{
				aStopped.Add(aTweens[i]);
			}
		}

		// Removed before any callback runs, so a tween a callback starts on go is kept.
		for (int i = 0; i < aStopped.Count; i++)
		{
			aStopped[i].mbRemoved = true;
			aTweens.Remove(aStopped[i]);
		}

		for (int i = 0; i < aStopped.Count; i++)
		{
			if (aStopped[i].mTarget != null)
			{
				if (!aStopped[i].mbStarted && aStopped[i].mbStartFromCurrent)
				{
					aStopped[i].mFrom = CurrentValue(aStopped[i]);
				}
				ApplyEnd(aStopped[i]);
			}
		}

		// Tweens of a destroyed object are only dropped, as in Advance.
		for (int i = 0; i < aStopped.Count; i++)
		{
			if (aStopped[i].mTarget != null && aStopped[i].mOnComplete != null)
			{
				aStopped[i].mOnComplete();
			}
		}
	}

	/// <summary>
	/// Freezes go's tweens, delays included.
	/// </summary>
	public static void PauseAnimation(GameObject go)
	{
		SetPaused(go, true);
	}

	/// <summary>
	/// Lets go's frozen tweens run on.
	/// </summary>
	public static void ResumeAnimation(GameObject go)
	{
		SetPaused(go, false);
	}

	/// <summary>
	/// Called every frame by the driver object.
	/// </summary>
	internal static void Tick(float deltaTime)
	{
		// A copy, because callbacks may start or stop tweens while the list is advanced.
		Tween[] aTweens = mTweens.ToArray();
		for (int i = 0; i < aTweens.Length; i++)
		{
			Advance(aTweens[i], deltaTime);
		}
	}

	private static void Add(GameObject go, eTWEEN_TYPE type, Vector3 from, Vector3 to, int intFrom, int intTo, float time, float delay,
		bool local, EaseEffect ease, int loop, bool startFromCurrent, bool pingPong, System.Action onComplete)
	{
		EnsureDriver();

		Tween aTween = new Tween();
		aTween.mTarget = go;
		aTween.mType = type;
		aTween.mFrom = from;
		aTween.mTo = to;
		aTween.miFrom = intFrom;
		aTween.miTo = intTo;
		aTween.mfTime = time;
		aTween.mfDelay = delay;
		aTween.mbLocal = local;
		aTween.mEase = ease;
		aTween.miLoop = loop;
		aTween.mbStartFromCurrent = startFromCurrent;
		aTween.mbPingPong = pingPong;
		aTween.mOnComplete = onComplete;
		// Nothing touches go until the delay has passed.
		mTweens.Add(aTween);
	}

	private static void EnsureDriver()
	{
		// A destroyed driver compares equal to null and is made again.
		if (mDriver == null)
		{
			GameObject aObj = new GameObject("Animations");
			mDriver = aObj.AddComponent<AnimationsDriver>();
			Object.DontDestroyOnLoad(aObj);
		}
	}

	private static void SetPaused(GameObject go, bool status)
	{
		List<Tween> aTweens = mTweens;
		for (int i = 0; i < aTweens.Count; i++)
		{
			if (object.ReferenceEquals(aTweens[i].mTarget, go))
			{
				aTweens[i].mbPaused = status;
			}
		}
	}

	private static void Advance(Tween tween, float deltaTime)
	{
		if (tween.mbRemoved)
			return;

		if (tween.mTarget == null)
		{
			Remove(tween);
			return;
		}

		if (tween.mbPaused)
			return;

		float aStep = deltaTime;
		if (tween.mfDelay > 0)
		{
			tween.mfDelay -= aStep;
			if (tween.mfDelay > 0)
				return;
			// The part of the frame left after the delay goes to the tween.
			aStep = -tween.mfDelay;
			tween.mfDelay = 0;
		}

		if (!tween.mbStarted)
		{
			tween.mbStarted = true;
			if (tween.mbStartFromCurrent)
			{
				tween.mFrom = CurrentValue(tween);
			}
		}

		tween.mfElapsed += aStep;
		float aCycle = tween.mbPingPong ? 2 * tween.mfTime : tween.mfTime;
		if (aCycle <= 0)
		{
			Complete(tween);
			return;
		}

		while (tween.mfElapsed >= aCycle)
		{
			if (tween.miLoop == 0)
			{
				Complete(tween);
				return;
			}
			if (tween.miLoop > 0)
			{
				tween.miLoop--;
			}
			tween.mfElapsed -= aCycle;
		}

		if (tween.mfElapsed < tween.mfTime)
		{
			Apply(tween, false, Ease(tween.mEase, tween.mfElapsed / tween.mfTime));
		}
		else
		{
			// Second leg of a pingPong, from to back to from.
			Apply(tween, true, Ease(tween.mEase, (tween.mfElapsed - tween.mfTime) / tween.mfTime));
		}
	}

	private static void Complete(Tween tween)
	{
		Remove(tween);
		ApplyEnd(tween);
		if (tween.mOnComplete != null)
		{
			tween.mOnComplete();
		}
	}

	private static void Remove(Tween tween)
	{
		tween.mbRemoved = true;
		mTweens.Remove(tween);
	}

	private static void ApplyEnd(Tween tween)
	{
		Apply(tween, tween.mbPingPong, 1);
	}

	/// <summary>
	/// Sets the target at progress p of the leg from-to, or of to-from when backLeg.
	/// </summary>
	private static void Apply(Tween tween, bool backLeg, float p)
	{
		if (tween.mType == eTWEEN_TYPE.IntValue)
		{
			int aFrom = backLeg ? tween.miTo : tween.miFrom;
			int aTo = backLeg ? tween.miFrom : tween.miTo;
			tween.mTarget.GetComponent<GUIText>().text = string.Empty + (aFrom + Mathf.RoundToInt((aTo - aFrom) * p));
			return;
		}

		Vector3 aStart = backLeg ? tween.mTo : tween.mFrom;
		Vector3 aEnd = backLeg ? tween.mFrom : tween.mTo;
		// Not clamped, so easeOutElastic overshoots.
		Vector3 aValue = aStart + (aEnd - aStart) * p;
		Transform aTransform = tween.mTarget.transform;
		switch (tween.mType)
		{
			case eTWEEN_TYPE.Move:
				if (tween.mbLocal)
				{
					aTransform.localPosition = aValue;
				}
				else
				{
					aTransform.position = aValue;
				}
				break;
			case eTWEEN_TYPE.Rotate:
				aTransform.eulerAngles = aValue;
				break;
			case eTWEEN_TYPE.Scale:
				aTransform.localScale = aValue;
				break;
		}
	}

	private static Vector3 CurrentValue(Tween tween)
	{
		Transform aTransform = tween.mTarget.transform;
		switch (tween.mType)
		{
			case eTWEEN_TYPE.Move:
				return tween.mbLocal ? aTransform.localPosition : aTransform.position;
			case eTWEEN_TYPE.Rotate:
				return aTransform.eulerAngles;
			case eTWEEN_TYPE.Scale:
				return aTransform.localScale;
		}
		return tween.mFrom;
	}

	private static float Ease(EaseEffect ease, float t)
	{
		switch (ease)
		{
			case EaseEffect.easeOutElastic:
				if (t == 0)
					return 0;
				if (t == 1)
					return 1;
				return Mathf.Pow(2, -10 * t) * Mathf.Sin((10 * t - 0.75f) * (2 * Mathf.PI / 3)) + 1;
			default:
				return t;
		}
	}
}

/// <summary>
/// Hidden object that advances Animations every frame.
/// </summary>
internal sealed class AnimationsDriver : MonoBehaviour
{
	private void Update()
	{
		Animations.Tick(Time.deltaTime);
	}
}
