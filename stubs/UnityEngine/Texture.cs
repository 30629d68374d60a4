// Stand-in for UnityEngine's Texture, Texture2D and Sprite (Unity's API, plain .NET implementation: sizes and names are kept, there are no pixels).
namespace UnityEngine
{
	public class Texture : Object
	{
		int textureWidth;
		int textureHeight;

		protected Texture()
		{
		}

		public virtual int width
		{
			get { return textureWidth; }
			set { textureWidth = value; }
		}

		public virtual int height
		{
			get { return textureHeight; }
			set { textureHeight = value; }
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class Sprite : Object
	{
		Sprite()
		{
		}

		public Texture2D texture { get; private set; }

		/// <summary>The sprite's area in its texture, in pixels.</summary>
		public Rect rect { get; private set; }

		/// <summary>The pivot in pixels from the rect's corner.</summary>
		public Vector2 pivot { get; private set; }

		public float pixelsPerUnit { get; private set; }

		public Vector4 border { get; private set; }

		/// <summary>The sprite's box in world units around its pivot.</summary>
		public Bounds bounds
		{
			get
			{
				float ppu = pixelsPerUnit > 0f ? pixelsPerUnit : 100f;
				Vector3 size = new Vector3(rect.width / ppu, rect.height / ppu, 0f);
				Vector3 center = new Vector3((rect.width * 0.5f - pivot.x) / ppu, (rect.height * 0.5f - pivot.y) / ppu, 0f);
				return new Bounds(center, size);
			}
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		/// <summary>A sprite over rect of texture; pivot is given as a fraction of the rect, as in Unity.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite sprite = new Sprite();
			sprite.texture = texture;
			sprite.rect = rect;
			sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			sprite.pixelsPerUnit = pixelsPerUnit;
			if (texture != null)
				sprite.name = texture.name;
			return sprite;
		}
	}
}
