/*
 * Holds named Rect values, each an x, y, width and height, that menu code uses as source regions
 * in a menu texture. AudioMenu assigns them to TexturePosition and sizes its screen rectangles
 * from their width and height. Most controls come as an Idle and Active pair that AudioMenu swaps
 * between as the pointer moves over a button. The fields are public, static and not readonly, so
 * any code can reassign one and every later reader sees the change. The #region names only group
 * entries for reading and have no effect on the code.
 */
using UnityEngine;

public class MenuAtlasPositions {

    #region File: OverallMenu
    /// <summary>
    /// These are the title strips. AudioMenu centers AudioMenuTitle by subtracting half its width,
    /// 230, from the window center, so changing a width here shifts where that title starts on
    /// screen.
    /// </summary>
    public static Rect MainMenuTitle = new Rect(129, 600, 87, 27);
    public static Rect OptionsMenuTitle = new Rect(0, 598, 122, 30);
    public static Rect ControlMenuTitle = new Rect(0, 512, 260, 29);
    public static Rect AudioMenuTitle = new Rect(0, 569, 230, 30);
    public static Rect VideoMenutitle = new Rect(0, 542, 224, 28);

    /// <summary>
    /// Each frame style has nine pieces, in top, middle and bottom rows of left, middle and right
    /// parts. Within each row the three window pieces share a height. The left pieces all sit at x
    /// 364, the middle ones at x 430 and the right ones at x 452.
    /// </summary>
    public static Rect WindowTopLeft = new Rect(364, 866, 50, 48);
    public static Rect WindowTopMiddle = new Rect(430, 866, 15, 48);
    public static Rect WindowTopRight = new Rect(452, 866, 50, 48);

    public static Rect WindowMiddleLeft = new Rect(364, 929, 50, 30);
    public static Rect WindowMiddleMiddle = new Rect(430, 929, 15, 30);
    public static Rect WindowMiddleRight = new Rect(452, 929, 44, 30);

    public static Rect WindowBottomLeft = new Rect(364, 963, 50, 53);
    public static Rect WindowBottomMiddle = new Rect(430, 963, 15, 53);
    public static Rect WindowBottomRight = new Rect(452, 963, 44, 53);

    /// <summary>
    /// The panel pieces follow the same three-by-three layout, with columns at x 144, 161 and 174
    /// and rows at y 665, 682 and 697.
    /// </summary>
    public static Rect PanelTopLeft = new Rect(144, 665, 14, 14);
    public static Rect PanelTopMiddle = new Rect(161, 665, 10, 14);
    public static Rect PanelTopRight = new Rect(174, 665, 17, 14);

    public static Rect PanelMiddleLeft = new Rect(144, 682, 14, 12);
    public static Rect PanelMiddleMiddle = new Rect(161, 682, 10, 12);
    public static Rect PanelMiddleRight = new Rect(174, 682, 17, 12);

    public static Rect PanelBottomLeft = new Rect(144, 697, 14, 18);
    public static Rect PanelBottomMiddle = new Rect(161, 697, 10, 18);
    public static Rect PanelBottomRight = new Rect(174, 697, 17, 18);
    #endregion

    #region File: MainMenu
    /// <summary>
    /// In each pair here the Idle and Active rectangles have the same size and differ only in where
    /// they sit in the texture, so swapping them keeps a button's footprint.
    /// </summary>
    public static Rect ResumeButtonIdle = new Rect(772, 879, 89, 26);
    public static Rect ResumeButtonActive = new Rect(865, 879, 89, 26);

    public static Rect OptionsButtonIdle = new Rect(769, 909, 90, 35);
    public static Rect OptionsButtonActive = new Rect(867, 910, 90, 35);

    public static Rect MainMenuButtonIdle = new Rect(745, 949, 117, 25);
    public static Rect MainMenuButtonActive = new Rect(871, 950, 117, 25);
    #endregion

    #region File: AudioMenu
    /// <summary>
    /// Unlike the button pairs, the two checkbox entries differ in size as well as in position.
    /// </summary>
    public static Rect CheckboxNormal = new Rect(230, 544, 26, 33);
    public static Rect CheckboxChecked = new Rect(230, 580, 33, 30);

    /// <summary>
    /// These are Idle and Active pairs of equal size within each pair, like the main menu buttons.
    /// </summary>
    public static Rect ControlsButtonIdle = new Rect(519, 875, 116, 30);
    public static Rect ControlsButtonActive = new Rect(647, 874, 116, 30);

    public static Rect AudioButtonIdle = new Rect(522, 908, 69, 28);
    public static Rect AudioButtonActive = new Rect(666, 907, 69, 28);

    public static Rect VideoButtonIdle = new Rect(521, 942, 74, 27);
    public static Rect VideoButtonActive = new Rect(664, 942, 74, 27);

    /// <summary>
    /// AudioMenu centers the first three tags horizontally using their widths, while MuteTag is
    /// placed at the fixed offset ScreenX + 97. All four tags also use their own width and height
    /// as their on-screen size.
    /// </summary>
    public static Rect MasterVolumeTag = new Rect(195, 699, 127, 14);
    public static Rect MusicVolumeTag = new Rect(195, 682, 113, 14);
    public static Rect SoundFxTag = new Rect(97, 718, 75, 13);
    public static Rect MuteTag = new Rect(90, 682, 30, 12);

    /// <summary>
    /// AudioMenu switches Apply and Cancel between these Idle and Active entries on hover and on
    /// release. Each pair shares one width and height.
    /// </summary>
    public static Rect ApplyButtonIdle = new Rect(724, 818, 33, 22);
    public static Rect ApplyButtonActive = new Rect(763, 816, 33, 22);

    public static Rect CancelButtonIdle = new Rect(667, 844, 64, 23);
    public static Rect CancelButtonActive = new Rect(739, 844, 64, 23);

    public static Rect BackButtonIdle = new Rect(519, 975, 73, 28);
    public static Rect BackButtonActive = new Rect(663, 974, 73, 28);
    #endregion

    #region File: NumericSlider
    /// <summary>
    /// There is no array of digit glyphs here. Each digit is a separate field, NumericFont0 to
    /// NumericFont9, and their widths vary from 8 to 14.
    /// </summary>
    public static Rect NumericSliderContainer = new Rect(3, 991, 358, 26);
    public static Rect NumericSliderBackground = new Rect(234, 611, 10, 15);
    public static Rect NumericSliderForeground = new Rect(238, 634, 4, 15);

    public static Rect NumericFont0 = new Rect(2, 647, 14, 14);
    public static Rect NumericFont1 = new Rect(19, 647, 8, 14);
    public static Rect NumericFont2 = new Rect(31, 650, 12, 15);
    public static Rect NumericFont3 = new Rect(46, 650, 11, 15);
    public static Rect NumericFont4 = new Rect(60, 650, 11, 14);
    public static Rect NumericFont5 = new Rect(73, 650, 11, 15);
    public static Rect NumericFont6 = new Rect(86, 650, 12, 14);
    public static Rect NumericFont7 = new Rect(100, 650, 11, 15);
    public static Rect NumericFont8 = new Rect(114, 650, 11, 15);
    public static Rect NumericFont9 = new Rect(128, 650, 11, 15);
    #endregion

    #region File: ControlsMenu
    /// <summary>
    /// These are the controls-menu tags and two button pairs. The Idle and Active entries of the
    /// Reassign pair share a size, and so do those of the Defaults pair.
    /// </summary>
    public static Rect MouseSensitivityTag = new Rect(5, 630, 155, 16);
    public static Rect KeyMapTag = new Rect(4, 668, 68, 14);
    public static Rect InvertTag = new Rect(161, 634, 41, 12);

    public static Rect ReassignButtonIdle = new Rect(529, 826, 63, 18);
    public static Rect ReassignButtonActive = new Rect(608, 827, 63, 18);

    public static Rect DefaultsButtonIdle = new Rect(529, 847, 44, 18);
    public static Rect DefaultsButtonActive = new Rect(615, 847, 44, 18);
    #endregion

    #region File: Keymap
    /// <summary>
    /// The letter glyphs share the row at y 946 and run left to right from A to Z. Their heights
    /// are 10 or 11 and their widths vary from 5 to 10, so text built from them is not fixed-width.
    /// </summary>
    public static Rect KeymapA = new Rect(11, 904, 8, 11);
    public static Rect KeymapB = new Rect(22, 904, 7, 11);
    public static Rect KeymapC = new Rect(33, 904, 7, 11);
    public static Rect KeymapD = new Rect(43, 904, 9, 11);
    public static Rect KeymapE = new Rect(55, 904, 6, 11);
    public static Rect KeymapF = new Rect(64, 904, 7, 11);
    public static Rect KeymapG = new Rect(74, 904, 7, 11);
    public static Rect KeymapH = new Rect(85, 904, 7, 11);
    public static Rect KeymapI = new Rect(95, 904, 5, 11);
    public static Rect KeymapJ = new Rect(103, 904, 6, 10);
    public static Rect KeymapK = new Rect(112, 904, 7, 10);
    public static Rect KeymapL = new Rect(122, 904, 6, 11);
    public static Rect KeymapM = new Rect(131, 904, 8, 11);
    public static Rect KeymapN = new Rect(142, 904, 8, 11);
    public static Rect KeymapO = new Rect(152, 904, 9, 11);
    public static Rect KeymapP = new Rect(164, 904, 8, 11);
    public static Rect KeymapQ = new Rect(175, 904, 7, 10);
    public static Rect KeymapR = new Rect(185, 904, 8, 11);
    public static Rect KeymapS = new Rect(196, 904, 7, 11);
    public static Rect KeymapT = new Rect(206, 904, 7, 11);
    public static Rect KeymapU = new Rect(216, 904, 8, 11);
    public static Rect KeymapV = new Rect(227, 904, 8, 10);
    public static Rect KeymapW = new Rect(238, 904, 10, 10);
    public static Rect KeymapX = new Rect(251, 904, 8, 10);
    public static Rect KeymapY = new Rect(262, 904, 8, 11);
    public static Rect KeymapZ = new Rect(273, 904, 8, 11);

    /// <summary>
    /// The named keys sit in the row at y 925, with widths from 20 to 62.
    /// </summary>
    public static Rect KeymapSpacebar = new Rect(13, 925, 47, 14);
    public static Rect KeymapTab = new Rect(64, 925, 20, 11);
    public static Rect KeymapShift = new Rect(90, 925, 25, 11);
    public static Rect KeymapLeftMouse = new Rect(121, 925, 56, 11);
    public static Rect KeymapRightMouse = new Rect(182, 925, 62, 16);
    public static Rect KeymapControl = new Rect(250, 925, 37, 11);

    /// <summary>
    /// These are punctuation and digit glyphs. The digits share y 968, but Keymap0 at x 143 comes
    /// after Keymap9 at x 134, so in the texture the digits run 1 to 9 and then 0.
    /// </summary>
    public static Rect KeymapTilde = new Rect(47, 971, 7, 4);
    public static Rect KeymapMinus = new Rect(156, 973, 4, 2);
    public static Rect KeymapEquals = new Rect(163, 972, 5, 4);
    public static Rect KeymapBackspace = new Rect(11, 946, 54, 14);
    public static Rect KeymapAlt = new Rect(71, 946, 16, 11);
    public static Rect KeymapComma = new Rect(94, 954, 2, 3);
    public static Rect KeymapPeriod = new Rect(100, 954, 2, 2);
    public static Rect KeymapSlash = new Rect(107, 946, 6, 10);
    public static Rect KeymapSemicolon = new Rect(117, 949, 3, 8);
    public static Rect KeymapQuote = new Rect(123, 944, 3, 4);
    public static Rect KeymapLeftBracket = new Rect(129, 945, 4, 13);
    public static Rect KeymapRightBracket = new Rect(137, 945, 4, 13);
    public static Rect Keymap0 = new Rect(143, 968, 10, 11);
    public static Rect Keymap1 = new Rect(57, 968, 4, 11);
    public static Rect Keymap2 = new Rect(64, 968, 8, 11);
    public static Rect Keymap3 = new Rect(75, 968, 7, 11);
    public static Rect Keymap4 = new Rect(85, 968, 6, 10);
    public static Rect Keymap5 = new Rect(94, 968, 7, 11);
    public static Rect Keymap6 = new Rect(104, 968, 7, 10);
    public static Rect Keymap7 = new Rect(114, 968, 6, 11);
    public static Rect Keymap8 = new Rect(123, 968, 8, 11);
    public static Rect Keymap9 = new Rect(134, 968, 7, 11);
    #endregion

    #region File: ControlsMenuKeys
    /// <summary>
    /// Each key-binding entry is 9 high. Idle entries sit at x 278 and Active ones at x 397 on the
    /// same row, and the two entries of each pair have matching widths.
    /// </summary>
    public static Rect ForwardBtnIdle = new Rect(278, 518, 42, 9);
    public static Rect ForwardBtnActive = new Rect(397, 518, 42, 9);

    public static Rect BackwardBtnIdle = new Rect(278, 530, 48, 9);
    public static Rect BackwardBtnActive = new Rect(397, 530, 48, 9);

    public static Rect StrafeLeftBtnIdle = new Rect(278, 541, 54, 9);
    public static Rect StrafeLeftBtnActive = new Rect(397, 541, 54, 9);

    public static Rect StrafeRightBtnIdle = new Rect(278, 553, 60, 9);
    public static Rect StrafeRightBtnActive = new Rect(397, 553, 60, 9);

    public static Rect PrimaryAttackBtnIdle = new Rect(278, 565, 75, 9);
    public static Rect PrimaryAttackBtnActive = new Rect(397, 565, 75, 9);

    public static Rect SpecialAttackBtnIdle = new Rect(278, 576, 71, 9);
    public static Rect SpecialAttackBtnActive = new Rect(397, 576, 71, 9);

    public static Rect JumpBtnIdle = new Rect(278, 588, 83, 9);
    public static Rect JumpBtnActive = new Rect(397, 588, 83, 9);

    public static Rect BoxingStaffBtnIdle = new Rect(278, 599, 60, 9);
    public static Rect BoxingStaffBtnActive = new Rect(397, 599, 60, 9);

    public static Rect GakBlasterBtnIdle = new Rect(278, 611, 98, 9);
    public static Rect GakBlasterBtnActive = new Rect(397, 611, 98, 9);

    public static Rect SplashGlovesBtnIdle = new Rect(278, 623, 66, 9);
    public static Rect SplashGlovesBtnActive = new Rect(397, 623, 66, 9);

    public static Rect HeatrayBtnIdle = new Rect(278, 634, 59, 9);
    public static Rect HeatrayBtnActive = new Rect(397, 634, 59, 9);
    #endregion

    #region File: VideoMenu
    /// <summary>
    /// Unlike most pairs, each detail pair changes size between Idle and Active. A control drawn at
    /// its entry's size therefore grows or shrinks when it switches.
    /// </summary>
    public static Rect LowDetailBtnIdle = new Rect(0, 682, 89, 16);
    public static Rect LowDetailBtnActive = new Rect(176, 715, 89, 19);

    public static Rect MediumDetailBtnIdle = new Rect(3, 698, 111, 16);
    public static Rect MediumDetailBtnActive = new Rect(2, 735, 116, 19);

    public static Rect HighDetailBtnIdle = new Rect(3, 716, 91, 18);
    public static Rect HighDetailBtnActive = new Rect(387, 672, 97, 19);

    public static Rect VeryHighDetailBtnIdle = new Rect(264, 716, 138, 19);
    public static Rect VeryHighDetailBtnActive = new Rect(329, 696, 139, 19);
    #endregion

    #region Keymap Selected
    public static Rect KeymapSelected = new Rect(10, 891, 344, 13);
    #endregion

    #region File: VideoMenu
    /// <summary>
    /// This region reuses the VideoMenu region name, which is allowed because region names need not
    /// be unique.
    /// </summary>
    public static Rect DetailSelected = new Rect(178, 948, 180, 40);
    #endregion

    #region File: QuitGameDialogue
    /// <summary>
    /// This is the dialog panel plus the Yes and No pairs. Within each pair the two entries share x
    /// and size and differ only in y.
    /// </summary>
    public static Rect QuitGameDialogue = new Rect(17, 384, 258, 105);
    public static Rect QuitGameYesIdle = new Rect(8, 360, 38, 27);
    public static Rect QuitGameYesActive = new Rect(8, 333, 38, 27);

    public static Rect QuitGameNoIdle = new Rect(52, 359, 32, 25);
    public static Rect QuitGameNoActive = new Rect(52, 334, 32, 25);
    #endregion
}
