// Stand-in for tk2d's tk2dBaseSprite: a sprite keeps its sprite name and id, color and flips (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	static readonly List<string> spriteNames = new List<string>();

	[SerializeField]
	private Color _color = Color.white;
	[SerializeField]
	private int _spriteId = -1;
	[SerializeField]
	private bool _flipX;
	[SerializeField]
	private bool _flipY;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	// the name of the current sprite (sprite ids number the names in the order first met)
	public string spriteName
	{
		get { return _spriteId >= 0 && _spriteId < spriteNames.Count ? spriteNames[_spriteId] : string.Empty; }
		set { SetSprite(value); }
	}

	public bool FlipX
	{
		get { return _flipX; }
		set { _flipX = value; }
	}

	public bool FlipY
	{
		get { return _flipY; }
		set { _flipY = value; }
	}

	public bool SetSprite(string spriteName)
	{
		int id = spriteNames.IndexOf(spriteName);
		if (id < 0)
		{
			id = spriteNames.Count;
			spriteNames.Add(spriteName);
		}
		_spriteId = id;
		return true;
	}

	public void SetSprite(int newSpriteId)
	{
		_spriteId = newSpriteId;
	}

	public void MakePixelPerfect()
	{
	}

	public void Build()
	{
	}
}
