// Stand-in for 2D Toolkit's sprites (Unikron Software): tk2dBaseSprite, tk2dSprite, tk2dClippedSprite, tk2dSpriteDefinition. Sprites keep their sprite id/name, colour and scale; there is no sprite collection, so every sprite is a 1x1 quad.
using System.Collections.Generic;
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
	// Sprite names get ids in the order they are first set, as one collection shared by all sprites.
	static readonly List<string> s_SpriteNames = new List<string>();

	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] protected int _spriteId = 0;
	[SerializeField] string _spriteName = "";

	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
	public int spriteId { get { return _spriteId; } }
	public tk2dSpriteDefinition CurrentSprite { get { return new tk2dSpriteDefinition(_spriteName); } }

	// The sprite's box collider, added when missing as 2D Toolkit does for a sprite with a box collider.
	public BoxCollider boxCollider
	{
		get
		{
			BoxCollider c = GetComponent<BoxCollider>();
			return c != null ? c : gameObject.AddComponent<BoxCollider>();
		}
	}

	public void SetSprite(int newSpriteId)
	{
		_spriteId = newSpriteId;
		_spriteName = newSpriteId >= 0 && newSpriteId < s_SpriteNames.Count ? s_SpriteNames[newSpriteId] : "";
	}

	public bool SetSprite(string spriteName)
	{
		if (string.IsNullOrEmpty(spriteName))
		{
			Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
			return false;
		}
		int id = s_SpriteNames.IndexOf(spriteName);
		if (id < 0)
		{
			id = s_SpriteNames.Count;
			s_SpriteNames.Add(spriteName);
		}
		_spriteId = id;
		_spriteName = spriteName;
		return true;
	}

	// Local bounds: the 1x1 sprite times the scale, centred.
	public Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(_scale.x), Mathf.Abs(_scale.y), 0f)); }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
}

public class tk2dSpriteDefinition
{
	public string name;

	public tk2dSpriteDefinition(string name) { this.name = name; }

	public Bounds GetUntrimmedBounds() { return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f)); }
}
