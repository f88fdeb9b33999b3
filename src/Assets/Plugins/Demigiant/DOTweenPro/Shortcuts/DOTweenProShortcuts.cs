using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Public shortcuts to tween methods.
	/// </summary>
	public static class DOTweenProShortcuts
	{
		/// <summary>
		/// The static constructor runs once, before the first DOSpiral call, so the plugin instance
		/// exists before any spiral tween is built.
		/// </summary>
		static DOTweenProShortcuts()
		{
			// Instance created so the plugin is kept in builds
			new Plugins.SpiralPlugin();
		}

		#region Methods
		
		/// <summary>Tweens a Transform's localPosition in a spiral-style</summary>
		/// <param name="target">Target to tween</param>
		/// <param name="duration">Tween duration (if you want to set a speed-based tween you can set <code>duration</code> to a value less than 0, then use <code>SpiralOptions.SpeedBased()</code>)</param>
		/// <param name="axis">The axis (local to world-space) along which the spiral will go.
		/// Right (1,0,0) will set a horizontal spiral, up (0,1,0) a vertical spiral, forward (0,0,1) a forward/backward spiral.
		/// You can also create your own direction (like upRight (1,1,0)).
		/// Default: forward (0,0,1)</param>
		/// <param name="mode">Type of rotation (default: SpiralMode.Expand)</param>
		/// <param name="speed">How fast the spiral rotates around the axis (default: <code>1</code>)</param>
		/// <param name="frequency">The number of spirals per second, like the speed of a rotor (default: 10)</param>
		/// <param name="depth">How far along the axis it must go (default: <code>0</code>)</param>
		/// <param name="snapping">If TRUE snaps the rotation to the values of 360/speed (default: <code>FALSE</code>)</param>
		public static Tweener DOSpiral(
			this Transform target, float duration, Vector3? axis = null, SpiralMode mode = SpiralMode.Expand,
			float speed = 1, float frequency = 10, float depth = 0, bool snapping = false
		) {
			// A zero or nearly zero speed is replaced with the default of 1 before it reaches the
			// plugin options.
			if (Mathf.Approximately(speed, 0)) speed = 1;
			// A missing or zero axis falls back to forward. This guarantees axis.Value below never
			// reads an empty nullable.
			if (axis == null || (axis.HasValue && axis.Value == Vector3.zero)) axis = Vector3.forward;
			// The axis is passed as the tween's end value, and SetTarget links the tween to this
			// Transform so it can be found or killed by target.
			TweenerCore<Vector3, Vector3, Plugins.SpiralOptions> t = DOTween.To(
				Plugins.SpiralPlugin.Get(), () => target.localPosition, x => target.localPosition = x, axis.Value, duration
			).SetTarget(target);
			// Spiral settings are written into plugOptions after the tween is created, because
			// DOTween.To takes no spiral options.
			t.plugOptions.mode = mode;
			t.plugOptions.speed = speed;
			t.plugOptions.frequency = frequency;
			t.plugOptions.depth = depth;
			t.plugOptions.snapping = snapping;
			return t;
		}
		
		/// <summary>Tweens a Rigidbody's position in a spiral-style</summary>
		/// <param name="target">Target to tween</param>
		/// <param name="duration">Tween duration (if you want to set a speed-based tween you can set <code>duration</code> to a value less than 0, then use <code>SpiralOptions.SpeedBased()</code>)</param>
		/// <param name="axis">The axis (local to world-space) along which the spiral will go.
		/// Right (1,0,0) will set a horizontal spiral, up (0,1,0) a vertical spiral, forward (0,0,1) a forward/backward spiral.
		/// You can also create your own direction (like upRight (1,1,0)).
		/// Default: forward (0,0,1)</param>
		/// <param name="mode">Type of rotation (default: SpiralMode.Expand)</param>
		/// <param name="speed">How fast the spiral rotates around the axis (default: <code>1</code>)</param>
		/// <param name="frequency">The number of spirals per second, like the speed of a rotor (default: 10)</param>
		/// <param name="depth">How far along the axis it must go (default: 0)</param>
		/// <param name="snapping">If TRUE snaps the rotation to full circles (default: <code>FALSE</code>)</param>
		public static Tweener DOSpiral(
			this Rigidbody target, float duration, Vector3? axis = null, SpiralMode mode = SpiralMode.Expand,
			float speed = 1, float frequency = 10, float depth = 0, bool snapping = false
		) {
			if (Mathf.Approximately(speed, 0)) speed = 1;
			if (axis == null || (axis.HasValue && axis.Value == Vector3.zero)) axis = Vector3.forward;
			// Unlike the Transform version, this reads the world position and writes through
			// MovePosition, so the Rigidbody is moved as physics movement.
			TweenerCore<Vector3, Vector3, Plugins.SpiralOptions> t = DOTween.To(
				Plugins.SpiralPlugin.Get(), () => target.position, target.MovePosition, axis.Value, duration
			).SetTarget(target);
			t.plugOptions.mode = mode;
			t.plugOptions.speed = speed;
			t.plugOptions.frequency = frequency;
			t.plugOptions.depth = depth;
			t.plugOptions.snapping = snapping;
			return t;
		}
		#endregion
	}
}
