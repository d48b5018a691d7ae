using UnityEngine;

public partial class MoveArrow
{
	/// <summary>
	/// Screen pixels drawn per atlas pixel of the arrow glyph.
	/// </summary>
	private const int ArrowScale = 4;
	/// <summary>
	/// Gap in pixels between the arrow and the screen edge it points to.
	/// </summary>
	private const int ArrowMargin = 16;
	
	/// <summary>
	/// Fills texturePos with the arrow-key glyph of direction d from GlobalRegistry.GetTexturePosition,
	/// and screenPos with a whole-pixel top-left rectangle, ArrowScale times the glyph size, centred
	/// along the screen edge that d points to and ArrowMargin pixels inside it.
	/// </summary>
	void GetDirectionArrowInfo(Direction d, ref Rect screenPos, ref Rect texturePos)
	{
		KeyCode key;
		switch (d)
		{
			case Direction.Down:
				key = KeyCode.DownArrow;
				break;
			case Direction.Left:
				key = KeyCode.LeftArrow;
				break;
			case Direction.Right:
				key = KeyCode.RightArrow;
				break;
			default:
				key = KeyCode.UpArrow;
				break;
		}
		texturePos = GlobalRegistry.GetTexturePosition(key);
		
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;
		int width = (int)texturePos.width * ArrowScale;
		int height = (int)texturePos.height * ArrowScale;
		int x = (screenWidth - width) / 2;
		int y = (screenHeight - height) / 2;
		switch (d)
		{
			case Direction.Down:
				y = screenHeight - height - ArrowMargin;
				break;
			case Direction.Left:
				x = ArrowMargin;
				break;
			case Direction.Right:
				x = screenWidth - width - ArrowMargin;
				break;
			default:
				y = ArrowMargin;
				break;
		}
		screenPos = new Rect(x, y, width, height);
	}
}
