using UnityEngine;

namespace RTS
{
	/// <summary>
	/// Slides its item (localPosition) from _StartPos to _EndPos when its screen enters, and back
	/// to _StartPos when the screen exits. Played by GUIItemsManager.
	/// </summary>
	public class MenuItemEntryAnim : MonoBehaviour
	{
		public Vector3	_StartPos;
		public Vector3	_EndPos;
		public float	_AnimTime = 0.3f;

		/// <summary>
		/// Puts the item at _StartPos and slides it to _EndPos; onComplete runs on arrival.
		/// </summary>
		public void PlayEntry(System.Action onComplete)
		{
			Animations.StopAnimation(gameObject);
			transform.localPosition = _StartPos;
			Animations.Move(gameObject, _StartPos, _EndPos, _AnimTime, 0, true, EaseEffect.linear, 0, false, false, onComplete);
		}

		/// <summary>
		/// Slides the item from where it is back to _StartPos; onComplete runs on arrival.
		/// </summary>
		public void PlayExit(System.Action onComplete)
		{
			// Running tweens (the entry, a mission slide) are finished first so their callbacks
			// still run; whatever those callbacks start is dropped in favour of the exit.
			Animations.StopAnimationWithCompletion(gameObject);
			Animations.StopAnimation(gameObject);
			Animations.Move(gameObject, transform.localPosition, _StartPos, _AnimTime, 0, true, EaseEffect.linear, 0, false, false, onComplete);
		}
	}
}
