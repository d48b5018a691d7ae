/*
 * Maps each printable character to its glyph rectangle (x, y, width, height) on the sprite sheet.
 * The table is built lazily on the first lookup. ComMessage reads these rectangles both to measure
 * words for wrapping and to cut each letter sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComFontSheet
{
	/// <summary>
	/// Stays null until the first GetRect call, when Init replaces it with a filled dictionary.
	/// </summary>
	protected static Dictionary<char, Rect> FontMap = null;

	public static Rect GetRect(char index)
	{
		//Check to see if we need to init the FontMap;
		if(FontMap == null)
			Init();
	
		// The dictionary indexer throws KeyNotFoundException for any character not added in Init,
		// spaces included. Callers must therefore skip whitespace before calling.
		return FontMap[index];
	}

	protected static void Init()
	{
		// Each character may be added only once, because Dictionary.Add throws ArgumentException
		// on a duplicate key.
		FontMap = new Dictionary<char, Rect>();

		// A to R share a row and are 10 pixels tall. Widths vary per letter, so text printed from
		// this table is proportionally spaced.
		FontMap.Add('A', new Rect(15, 793, 8, 10));
		FontMap.Add('B', new Rect(27, 793, 7, 10));
		FontMap.Add('C', new Rect(38, 793, 7, 10));
		FontMap.Add('D', new Rect(49, 793, 8, 10));
		FontMap.Add('E', new Rect(61, 793, 6, 10));
		FontMap.Add('F', new Rect(71, 793, 6, 10));
		FontMap.Add('G', new Rect(81, 794, 7, 10));
		FontMap.Add('H', new Rect(93, 793, 7, 10));
		FontMap.Add('I', new Rect(104, 793, 4, 10));
		FontMap.Add('J', new Rect(112, 793, 6, 10));
		FontMap.Add('K', new Rect(122, 793, 7, 10));
		FontMap.Add('L', new Rect(133, 793, 5, 10));
		FontMap.Add('M', new Rect(143, 793, 7, 10));
		FontMap.Add('N', new Rect(154, 793, 7, 10));
		FontMap.Add('O', new Rect(165, 793, 7, 10));
		FontMap.Add('P', new Rect(176, 793, 8, 10));
		FontMap.Add('Q', new Rect(188, 793, 7, 10));
		FontMap.Add('R', new Rect(199, 793, 7, 10));

		// S starts a new row back at x 15, and most letters from here on are 9 pixels tall.
		// ComMessage aligns glyphs by their bottom edge, so the mixed heights still line up.
		FontMap.Add('S', new Rect(15, 808, 6, 9));
        FontMap.Add('T', new Rect(25, 808, 7, 9));
        FontMap.Add('U', new Rect(37, 808, 6, 9));
        FontMap.Add('V', new Rect(48, 808, 7, 9));
        FontMap.Add('W', new Rect(60, 808, 9, 9));
        FontMap.Add('X', new Rect(73, 807, 7, 10));
        FontMap.Add('Y', new Rect(84, 808, 8, 9));
        FontMap.Add('Z', new Rect(96, 808, 7, 9));

		//LOWERCASE

		FontMap.Add('a', new Rect(114, 810, 6, 7));
        FontMap.Add('b', new Rect(124, 808, 5, 9));
        FontMap.Add('c', new Rect(133, 810, 6, 7));
        FontMap.Add('d', new Rect(143, 808, 6, 10));
        FontMap.Add('e', new Rect(153, 810, 5, 7));
        FontMap.Add('f', new Rect(162, 808, 6, 9));
        // Descender glyphs such as g are taller than their neighbours. ComMessage moves g, p, q
        // and y down by 40% of their height when it places them.
        FontMap.Add('g', new Rect(172, 809, 6, 13));
        FontMap.Add('h', new Rect(182, 808, 5, 9));
        FontMap.Add('i', new Rect(191, 809, 2, 8));
        FontMap.Add('j', new Rect(198, 809, 4, 10));
        FontMap.Add('k', new Rect(15, 822, 6, 9));
        FontMap.Add('l', new Rect(25, 822, 3, 9));
        FontMap.Add('m', new Rect(32, 824, 8, 7));
        FontMap.Add('n', new Rect(44, 825, 5, 7));
        FontMap.Add('o', new Rect(53, 825, 6, 6));
        FontMap.Add('p', new Rect(63, 824, 6, 10));
        FontMap.Add('q', new Rect(73, 824, 7, 11));
        FontMap.Add('r', new Rect(83, 825, 5, 6));
        FontMap.Add('s', new Rect(92, 825, 5, 6));
        FontMap.Add('t', new Rect(101, 823, 4, 8));
        FontMap.Add('u', new Rect(110, 824, 5, 7));
        FontMap.Add('v', new Rect(119, 825, 6, 6));
        FontMap.Add('w', new Rect(129, 824, 8, 7));
        FontMap.Add('x', new Rect(141, 823, 5, 8));
        FontMap.Add('y', new Rect(150, 825, 6, 9));
        FontMap.Add('z', new Rect(160, 825, 6, 7));

		//NUMBERS

		FontMap.Add('0', new Rect(178, 822, 8, 9));
        FontMap.Add('1', new Rect(190, 823, 3, 9));
        FontMap.Add('2', new Rect(198, 822, 7, 10));
        // The digits wrap to a further row at x 15 after 2.
        FontMap.Add('3', new Rect(15, 836, 6, 10));
        FontMap.Add('4', new Rect(26, 837, 6, 9));
        FontMap.Add('5', new Rect(36, 836, 6, 10));
        FontMap.Add('6', new Rect(46, 836, 6, 10));
        FontMap.Add('7', new Rect(56, 836, 7, 10));
        FontMap.Add('8', new Rect(67, 836, 7, 10));
        FontMap.Add('9', new Rect(78, 836, 6, 10));

		//OTHERS

		FontMap.Add('.', new Rect(103, 835, 5, 11));
        // The punctuation glyphs are 11 to 13 pixels tall. They are placed with the same
        // bottom-aligned rule as the letters.
        FontMap.Add(',', new Rect(111, 835, 5, 11));
        FontMap.Add('?', new Rect(118, 835, 8, 11));
        FontMap.Add('!', new Rect(128, 835, 7, 11));
        FontMap.Add(':', new Rect(137, 835, 5, 11));
        FontMap.Add(';', new Rect(144, 835, 6, 11));
		FontMap.Add('"', new Rect(152, 835, 8, 11));
        FontMap.Add('\'', new Rect(162, 835, 5, 11));
        FontMap.Add('(', new Rect(169, 835, 7, 13));
        FontMap.Add(')', new Rect(177, 835, 7, 13));
        FontMap.Add('@', new Rect(186, 835, 13, 11));
        FontMap.Add('&', new Rect(200, 835, 8, 11));
	}
}
