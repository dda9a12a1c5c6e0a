// Stand-in for the Unity engine (UnityEngine): camera, sprites, animator, 2D bodies and joints, audio, text assets.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 1.6f;

		/// <summary>
		/// Unlike Unity, this does not check that the tagged object's Camera is enabled.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / (2 * orthographicSize * aspect) + 0.5f,
				(position.y - c.y) / (2 * orthographicSize) + 0.5f, position.z - c.z);
		}
	}

	public class Sprite : Object
	{
		public Vector2 size;

		public Sprite(string name, float width, float height)
		{
			this.name = name;
			size = new Vector2(width, height);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				Vector2 size = sprite == null ? Vector2.zero : sprite.size;
				return new Bounds(transform.position, new Vector3(size.x * s.x, size.y * s.y, 0));
			}
		}
	}

	public class Animator : Behaviour
	{
		double m_start;
		public int state;

		void Awake() { m_start = Time.s_time; }
		internal override void OnEnabling() { m_start = Time.s_time; }

		public static int StringToHash(string name) { return name.GetHashCode(); }

		public void Play(int stateNameHash)
		{
			state = stateNameHash;
			m_start = Time.s_time;
		}

		public void Play(string stateName) { Play(StringToHash(stateName)); }
		/// <summary>
		/// This does nothing in this stub, unlike Unity, which sets the parameter.
		/// </summary>
		public void SetBool(string name, bool value) { }

		/// <summary>
		/// Gives the seconds since Awake, Play or re-enabling and ignores layerIndex, unlike Unity,
		/// whose normalizedTime counts loops of the state's length.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.normalizedTime = (float)(Time.s_time - m_start);
			return info;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;

		void FixedUpdate()
		{
			velocity.y -= 9.81f * gravityScale * Time.deltaTime;
			transform.position += (Vector3)velocity * Time.deltaTime;
		}
	}

	public class DistanceJoint2D : Component
	{
		public Rigidbody2D connectedBody;
		public float distance = 0.3f;

		void FixedUpdate()
		{
			if (connectedBody == null)
				return;
			Vector3 anchor = connectedBody.transform.position;
			Vector3 d = transform.position - anchor;
			if (d.magnitude > distance)
				transform.position = anchor + d.normalized * distance;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}
}
