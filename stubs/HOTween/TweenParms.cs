// Stand-in for the tween library (HOTween 1.x): the chained settings of a tween.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal class PropParm
		{
			public string name;
			public object value;
			public bool isRelative;
		}

		internal readonly List<PropParm> props = new List<PropParm>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal TweenDelegate.TweenCallback onComplete;
		internal GameObject messageTarget;
		internal string messageName;
		internal object messageValue;
		internal SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
		internal bool autoKill = true;
		internal UpdateType updateType = Holoville.HOTween.UpdateType.Update;

		/// <summary>Tweens the field or property `propName` of the target to `endVal`.</summary>
		public TweenParms Prop(string propName, object endVal) { return Prop(propName, endVal, false); }

		/// <summary>With isRelative, endVal is added to the start value (a Vector3 on a Quaternion rotates by
		/// those Euler angles).</summary>
		public TweenParms Prop(string propName, object endVal, bool isRelative)
		{
			props.Add(new PropParm { name = propName, value = endVal, isRelative = isRelative });
			return this;
		}

		public TweenParms Ease(EaseType easeType) { this.easeType = easeType; return this; }

		public TweenParms Delay(float delay) { this.delay = delay; return this; }

		/// <summary>loops = -1 loops for ever.</summary>
		public TweenParms Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }

		public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }

		/// <summary>On completion, sends `methodName` with `value` to `sendMessageTarget`.</summary>
		public TweenParms OnComplete(GameObject sendMessageTarget, string methodName, object value, SendMessageOptions options)
		{
			messageTarget = sendMessageTarget;
			messageName = methodName;
			messageValue = value;
			messageOptions = options;
			return this;
		}

		public TweenParms AutoKill(bool active) { autoKill = active; return this; }

		public TweenParms UpdateType(UpdateType updateType) { this.updateType = updateType; return this; }
	}
}
