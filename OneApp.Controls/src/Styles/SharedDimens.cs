using Microsoft.Maui;

namespace OneApp.Controls.Styles
{
    /// <summary>
    /// Values are device-independent units. Most are get-only properties, recreated on each read,
    /// so they cannot be used in const or attribute contexts; ControlCornerRadius is the only true
    /// constant.
    /// </summary>
    public class SharedDimens
    {
        // all controls application-wide corner radius
        public const float ControlCornerRadius = 8f;

        // Size of the icon used in RoomCompensation
        public static int RoomCompensationIconSize => 34;

        // Maximum allowed corner radius on containers that want fully rounded edges
        public static int RoomCompensationMaxCornerRadius => 30;

        // Top and bottom padding of containers in RoomCompensationPage
        public static int RoomCompensationTopBottomPadding => 8;

        /// <summary>
        /// Left and right padding of the instruction text in RoomCompensation.
        /// </summary>
        public static int RoomCompensationInstructionSidePadding => 48;

        // Top and bottom padding of icon in spotify cells
        public static int TopAndBottomSpotifyIconPadding => 48;

        // Left and right padding of icon in spotify cells
        public static int LeftAndRightSpotifyIconPadding => 96;

        // NetworkSetup App Card height on android
        public static int AppCardHeight => 152;

        /// <summary>
        /// Diameter of the circular battery arc; height and width below use the same value.
        /// </summary>
        public static float CircularBatteryArcSizeInDp => 72;

        // Height of battery cell expanded
        public static float CircularBatteryArcHeightInDp => 72;

        // Width of battery cell expanded
        public static float CircularBatteryArcWidthInDp => 72;

        // Height of ListeningPosition uppper product protraits for the ListeningPosition Overview
        public static int ListeningPositionImageSize => 66;

        // Height of ListeningPosition speaker cell image size
        public static int ListeningPositionHeightSpeakerSize => 24;

        // Height of ListeningPosition uppper product protraits for the ListeningPosition EQ Overview
        public static int ListeningPositionOverviewImageSize => 40;

        // Height of ChromecastBuiltIn walkthrough products images
        public static int ChromecastBuiltInSize => 267;

        // Speaker Position cell height
        public static int ProductPositionCellHeight => 112;

        // Face ID size
        public static int InitialsViewHeight => 104;
        /// <summary>
        /// Kept equal to the height so the initials view stays square.
        /// </summary>
        public static int InitialsViewWidth => 104;

        // Height of a button in the SecureCoverSheet
        public static int DefaultButtonHeight => 48;

        // Height of a cell without rounded corners
        public static int DefaultItemHeight => 52;

        /// <summary>
        /// Height of small filled button container based on standard.
        /// </summary>
        public static double SmallFilledButtonHeight => 32;
        /// <summary>
        /// Min width of small filled button container based on standard.
        /// </summary>
        public static double SmallFilledButtonMinWidth => 60;

        // Spacing from top and bottom of buttons on in the SleepTimerIntroSheet
        public static int ButtonTopBottomSpacing => 8;

        // Spacing from sides of buttons on in the SleepTimerIntroSheet
        public static int ButtonSideSpacing => 20;

        // Height of the SoundDirectionsControl
        public static int SoundDirectionsControlHeight => 64;

        // Height of the progress bar
        public static int ProgressBarHeight => 8;

        // Size of media control cell's image
        public static int PlayControlRightSideImage => 27;

        // Width of the SheetPad on IPad
        public static int SheetPadWidth => 420;

        // Size of speaker position cell circle
        public static int SpeakerPositionSize => 100;

        #region Spacings

        // Extra small spacing, used for spacing elements that should be very close, such as icon and text.
        public static int Spacing2 => 2;
        public static int Spacing4 => 4;
        public static int Spacing8 => 8;
        public static int Spacing10 => 10;

        // Small spacing, between two labels, or a label and a view below it.
        public static int Spacing16 => 16;
        public static int Spacing20 => 20;

        // Medium spacing. How much space to have between elements such as text boxes and buttons, or a button and the screen bottom and such.
        public static int Spacing24 => 24;
        public static int Spacing28 => 28;
        public static int Spacing32 => 32;
        public static int Spacing36 => 36;

        // Large spacing. Spacing to separate main chunks of data such as titles and a body text.
        public static int Spacing40 => 40;
        public static int Spacing48 => 48;
        public static int Spacing56 => 56;

        // Extra large spacing. Nothing is bigger than this.
        public static int Spacing64 => 64;
        public static int Spacing80 => 80;

        /// <summary>
        /// Only a top margin of 16 is set, so the next control's left, right and bottom are left at
        /// zero.
        /// </summary>
        public static Thickness DefaultNextControlSpacing =>
            new Thickness(0, Spacing16, 0, 0);

        public static Thickness DefaultNextControlLargeSpacing =>
            new Thickness(0, Spacing32, 0, 0);

        /// <summary>
        /// Two-value Thickness: 20 for left and right, 8 for top and bottom.
        /// </summary>
        public static Thickness AndroidDefaultNextControlSpacing =>
            new Thickness(ButtonSideSpacing, ButtonTopBottomSpacing);
        #endregion

        #region Text sizes

        // Display paragraph text
        public static int TextSizeDisplay => 20;

        // Headlines in pages
        public static int TextSizeHeader => 17;

        // Default text size
        public static int TextSizeBody => 15;

        // Other texts
        public static int TextSizeSubheader => 13;

        // Even less important texts
        public static int TextSizeCaption => 13;

        // Used for battery values
        public static int TextSizeTiny => 11;

        #endregion

        #region Typography and Labels

        /// <summary>
        /// These match the sizes in Typography; H4 here is 13.5, which Typography gives to H5 while
        /// its H4 is 16.
        /// </summary>
        public static int TextSizeH1 => 50;
        public static int TextSizeH2 => 32;
        public static int TextSizeH3 => 18;
        public static float TextSizeH4 => 13.5f;

        public static int B11TextSize => 15;
        public static int B12TextSize => 15;
        public static int B21TextSize => 13;
        public static int B31TextSize => 15;

        public static int TextSizeHeadlineLarge => 96;

        public static int LineSpacingDisplayLarge => 4;
        public static int LineSpacingDisplay => 4;

        public static int LineSpacingHeader => 7;

        public static int LineSpacingSubheader => 3;

        public static int LineSpacingBody => 5;

        public static int LineSpacingCaption => 7;

        public static int LineSpacingHeadline => 6;

        public static int LineSpacingHeadlineLarge => 16;

        public static int LineSpacingH3 => 8;

        public static int LineSpacingH4L => 4;
        public static int LineSpacingH4S => 6;
        #endregion

        public static int SmallCornerRadius => 8;
        public static int LargeCornerRadius => 16;
        public static int CornerRadius5 => 5;
    }
}
