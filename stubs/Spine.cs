// Stand-in for the Spine runtime (Spine, Spine.Unity): placeholder animations 1 s long, one event half way (none in a loop), then Complete.
using UnityEngine;

namespace Spine
{
	public class Animation
	{
		public string name;
	}

	public class EventData
	{
		public string name;
	}

	public class Event
	{
		public EventData Data;

		public override string ToString()
		{
			return Data.name;
		}
	}

	public class TrackEntry
	{
		public Animation animation;
		public bool Loop;

		public Animation Animation
		{
			get { return animation; }
		}

		internal float time;
		internal bool done;
	}

	// One track: the callers only play on track 0.
	public class AnimationState
	{
		public const float Length = 1f;

		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

		public event TrackEntryDelegate Complete;
		public event TrackEntryEventDelegate Event;

		internal TrackEntry current;

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			current = new TrackEntry { animation = new Animation { name = animationName }, Loop = loop };
			return current;
		}

		internal void Update(float dt)
		{
			TrackEntry e = current;
			if (e == null || e.done)
			{
				return;
			}
			float prev = e.time;
			e.time += dt;
			while (true)
			{
				// Loops (stand, idle, walk) carry no event.
				if (!e.Loop && prev < Length / 2f && e.time >= Length / 2f && Event != null)
				{
					Event(e, new Spine.Event { Data = new EventData { name = e.Animation.name } });
				}
				if (current != e || e.time < Length)
				{
					return;
				}
				if (Complete != null)
				{
					Complete(e);
				}
				if (current != e)
				{
					return;
				}
				if (!e.Loop)
				{
					// A one-shot animation holds its last frame.
					e.done = true;
					return;
				}
				e.time -= Length;
				prev = 0f;
			}
		}
	}
}

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
	}

	public class SkeletonAnimation : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;
		public bool loop;
		[SerializeField]
		private string _animationName;

		private Spine.AnimationState _state;
		private bool begun;

		public Spine.AnimationState state
		{
			get { return _state ??= new Spine.AnimationState(); }
		}

		// Set on a prefab, it plays from Start; set later, it plays at once.
		public string AnimationName
		{
			get
			{
				if (_state != null && _state.current != null)
				{
					return _state.current.Animation.name;
				}
				return begun ? null : _animationName;
			}
			set
			{
				_animationName = value;
				if (begun && AnimationName != value)
				{
					state.SetAnimation(0, value, loop);
				}
			}
		}

		// Rebuilds the skeleton (skin and data are placeholders): the animation starts over.
		public void Initialize(bool overwrite)
		{
			state.current = null;
			Play();
		}

		private void Start()
		{
			begun = true;
			if (state.current == null)
			{
				Play();
			}
		}

		private void Play()
		{
			if (!string.IsNullOrEmpty(_animationName))
			{
				state.SetAnimation(0, _animationName, loop);
			}
		}

		private void Update()
		{
			state.Update(Time.deltaTime);
		}
	}
}
