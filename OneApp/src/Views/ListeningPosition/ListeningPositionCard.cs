/*
 * Draws a fixed room diagram as a MAUI Frame: a one-column, three-row grid with a listener icon in
 * the middle row and speaker slots with small grey dots placed around it. The constructor builds
 * every view once. Changing Speakers or InternalUsed runs UpdateSpeakers, which reads both current
 * values and fills each slot from the first tuple whose role matches, with a "+n" badge for counts
 * above one. The front-center slot is filled only through the InternalUsed flag, using the bound
 * Product, which has no change callback and so must be set before the update that should use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

using OneApp.Controls.Views.Custom;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Styles;

namespace OneApp.Views.ListeningPosition
{
    public class ListeningPositionCard : Frame
    {
        /// <summary>
        /// Each pair is a speaker group role and a count. Any change reruns the whole layout
        /// through UpdateSpeakers.
        /// </summary>
        public static readonly BindableProperty SpeakersProperty = BindableProperty.Create(
            nameof(Speakers), typeof(List<Tuple<SpeakerGroupRoleType, int>>), typeof(ListeningPositionCard), propertyChanged: UpdateSpeakers);

        /// <summary>
        /// Shares the Speakers callback, so toggling it reapplies the setup using the current
        /// Speakers list.
        /// </summary>
        public static readonly BindableProperty InternalUsedProperty = BindableProperty.Create(
            nameof(InternalUsed), typeof(bool), typeof(ListeningPositionCard), defaultValue: false, propertyChanged: UpdateSpeakers);

        /// <summary>
        /// Has no propertyChanged callback, so setting it alone redraws nothing. Its ProductInfo is
        /// read only during the next UpdateSpeakerSetup.
        /// </summary>
        public static readonly BindableProperty ProductProperty = BindableProperty.Create(
            nameof(Product), typeof(IProduct), typeof(ListeningPositionCard), null);

        /// <summary>
        /// The last non-null list passed to UpdateSpeakerSetup. GetSpeakerImage reads this field
        /// instead of taking the list as a parameter, so it must be assigned before those calls.
        /// </summary>
        private List<Tuple<SpeakerGroupRoleType, int>> _speakers;

        /// <summary>
        /// Every child goes into column 0. Views share cells and are separated only by alignment,
        /// margins and translation.
        /// </summary>
        private Grid _container = new Grid();
        private CustomImage _centerImage = new CustomImage();
        /// <summary>
        /// Each slot is created once and reused. Updates change only its image source, visibility
        /// and badge text.
        /// </summary>
        private ImageWithNotification _frontLeft = new ImageWithNotification();
        private ImageWithNotification _frontRight = new ImageWithNotification();
        private ImageWithNotification _frontCenter = new ImageWithNotification();
        private ImageWithNotification _sideFiringLeft = new ImageWithNotification();
        private ImageWithNotification _sideFiringRight = new ImageWithNotification();
        private ImageWithNotification _backLeft = new ImageWithNotification();
        private ImageWithNotification _backRight = new ImageWithNotification();
        private ImageWithNotification _backCenter = new ImageWithNotification();
        private ImageWithNotification _heightFrontLeft = new ImageWithNotification();
        private ImageWithNotification _heightFrontRight = new ImageWithNotification();
        private ImageWithNotification _heightBackLeft = new ImageWithNotification();
        private ImageWithNotification _heightBackRight = new ImageWithNotification();

        public ListeningPositionCard()
        {
            CornerRadius = 4;
            HasShadow = false;
            HeightRequest = 264;
            Padding = 0;
            BackgroundColor = RalvinexColors.ActionGrey;
            Margin = new Thickness(8, 4);

            // SetupContainer runs first because it defines the rows and assigns Content. Children
            // are then added in order, so later views draw over earlier ones, for example a
            // speaker image over its dot.
            SetupContainer();
            SetupCenterImage();
            SetupTopImages();
            SetupMiddleImages();
            SetupBottomImages();
            SetupHeightImages();
        }

        public List<Tuple<SpeakerGroupRoleType, int>> Speakers
        {
            get { return (List<Tuple<SpeakerGroupRoleType, int>>)GetValue(SpeakersProperty); }
            set { SetValue(SpeakersProperty, value); }
        }

        public bool InternalUsed
        {
            get { return (bool)GetValue(InternalUsedProperty); }
            set { SetValue(InternalUsedProperty, value); }
        }

        public IProduct Product
        {
            get { return (IProduct)GetValue(ProductProperty); }
            set { SetValue(ProductProperty, value); }
        }

        private static void UpdateSpeakers(BindableObject bindable, object oldValue, object newValue)
        {
            // The cast guard makes the static callback ignore any bindable that is not a card.
            var listeningPositionCard = bindable as ListeningPositionCard;
            if (listeningPositionCard != null)
                listeningPositionCard.UpdateSpeakerSetup(
                    listeningPositionCard.Speakers,
                    listeningPositionCard.InternalUsed
                );
        }

        /// <summary>
        /// A null list returns at once and leaves every slot as it was. An empty list is stored,
        /// but no slot is updated, so slots keep their previous state.
        /// </summary>
        private void UpdateSpeakerSetup(List<Tuple<SpeakerGroupRoleType, int>> speakers, bool ca44InSetup)
        {
            if (speakers == null)
                return;

            _speakers = speakers;

            if (speakers.Count > 0)
            {
                // Slot and role pairing is fixed here: side slots take the rear up-firing roles,
                // the lower left and right slots take the wide roles, and the lower center slot
                // takes Surround. The front-center slot is not in this list.
                GetSpeakerImage(_frontLeft, SpeakerGroupMemberRole.FrontLeft);
                GetSpeakerImage(_frontRight, SpeakerGroupMemberRole.FrontRight);
                GetSpeakerImage(_sideFiringLeft, SpeakerGroupMemberRole.RearLeftUpFiring);
                GetSpeakerImage(_sideFiringRight, SpeakerGroupMemberRole.RearRightUpFiring);
                GetSpeakerImage(_backLeft, SpeakerGroupMemberRole.WideLeft);
                GetSpeakerImage(_backRight, SpeakerGroupMemberRole.WideRight);
                GetSpeakerImage(_backCenter, SpeakerGroupMemberRole.Surround);
                GetSpeakerImage(_heightFrontLeft, SpeakerGroupMemberRole.FrontLeftHigh);
                GetSpeakerImage(_heightFrontRight, SpeakerGroupMemberRole.FrontRightHigh);
                GetSpeakerImage(_heightBackLeft, SpeakerGroupMemberRole.RearLeftHigh);
                GetSpeakerImage(_heightBackRight, SpeakerGroupMemberRole.RearRightHigh);
            }

            // The front-center slot is set only when the flag is on and its image has no product
            // type yet. If Product is null, ProductInfo is set to null.
            if (ca44InSetup && _frontCenter.Image.ProductType == null)
            {
                _frontCenter.Image.ProductImage = ProductImageType.CA44;
                _frontCenter.Image.ProductInfo = Product?.ProductInfo;
            }
        }

        /// <summary>
        /// Only the first tuple with a matching role is used, so later duplicates of the same role
        /// are ignored. When there is no match, or _speakers is null, the slot is hidden.
        /// </summary>
        private void GetSpeakerImage(ImageWithNotification image, SpeakerGroupMemberRole role)
        {
            if (_speakers != null)
            {
                var speaker = _speakers.FirstOrDefault(x => x.Item1.Role == role);
                if (speaker != null && _speakers.Contains(speaker))
                {
                    // A known product's info takes precedence. Otherwise the speaker's Type string
                    // is shown as an external speaker.
                    if (speaker.Item1.ProductInfo != null)
                        image.Image.ProductInfo = speaker.Item1.ProductInfo;
                    else
                        image.Image.ExternalSpeakerAsString = speaker.Item1.Type;

                    image.IsVisible = true;
                    // The badge shows the extra units beyond the first. A count of 3 gives "+2". A
                    // count of 1, 0 or less gives no badge.
                    image.SetText(speaker.Item2 > 1 ? "+" + (speaker.Item2 - 1) : null);
                    return;
                }
            }

            // Only ExternalSpeakerAsString is cleared here. Any ProductInfo from an earlier match
            // stays on the hidden image.
            image.Image.ExternalSpeakerAsString = null;
            image.IsVisible = false;
            image.SetText(null);
        }

        private void SetupContainer()
        {
            // The heights add up to the card's HeightRequest: rows 64 + 72 + 64 = 200, plus 2 × 16
            // row spacing = 232, plus 16 top and 16 bottom margin = 264.
            _container.Margin = new Thickness(0, 16);
            _container.RowSpacing = 16;
            _container.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = 64 },
                new RowDefinition { Height = 72 },
                new RowDefinition { Height = 64 }
            };

            Content = _container;
        }

        private void SetupCenterImage()
        {
            // The listener icon sits at the center of the 72-high middle row, with a fixed width
            // of 40.
            _centerImage.LocalImage = ImageType.Speaker;
            _centerImage.HorizontalOptions = LayoutOptions.Center;
            _centerImage.VerticalOptions = LayoutOptions.Center;
            _centerImage.Margin = new Thickness(0, 4);
            _centerImage.WidthRequest = 40;

            _container.Add(_centerImage, 0, 1);
        }

        private void SetupTopImages()
        {
            // Each dot is 4×4 and aligned to the top. A top margin of 30 puts it around the middle
            // of the 64-high row. A side margin of 52 lines it up with the image that starts at 20
            // and is 64 wide (20 + 32 = 52).
            var dotLeftTop = CreateDot();
            dotLeftTop.Margin = new Thickness(52, 30);
            _container.Add(dotLeftTop, 0, 0);

            _frontLeft.HeightRequest = 64;
            _frontLeft.WidthRequest = 64;
            _frontLeft.HorizontalOptions = LayoutOptions.Start;
            _frontLeft.Margin = new Thickness(20, 0);
            _container.Add(_frontLeft, 0, 0);

            var dotRightTop = CreateDot();
            dotRightTop.HorizontalOptions = LayoutOptions.End;
            dotRightTop.Margin = new Thickness(52, 30);
            _container.Add(dotRightTop, 0, 0);

            _frontRight.HeightRequest = 64;
            _frontRight.WidthRequest = 64;
            _frontRight.HorizontalOptions = LayoutOptions.End;
            _frontRight.Margin = new Thickness(20, 0);
            _container.Add(_frontRight, 0, 0);

            var dotCenterTop = CreateDot();
            dotCenterTop.HorizontalOptions = LayoutOptions.Center;
            dotCenterTop.Margin = new Thickness(0, 30);
            _container.Add(dotCenterTop, 0, 0);

            // The front-center slot is wider than the others (112 instead of 64) and has no
            // horizontal margin, so it stays centered between the two front speakers.
            _frontCenter.HeightRequest = 64;
            _frontCenter.WidthRequest = 112;
            _frontCenter.HorizontalOptions = LayoutOptions.Center;
            _container.Add(_frontCenter, 0, 0);
        }

        private void SetupMiddleImages()
        {
            // Same alignment rule as the top row: the image margin is 12, so the dot sits at 12 +
            // 32 = 44.
            var dotSideLeft = CreateDot();
            dotSideLeft.HorizontalOptions = LayoutOptions.Start;
            dotSideLeft.Margin = new Thickness(44, 30);
            _container.Add(dotSideLeft, 0, 1);

            _sideFiringLeft.HeightRequest = 64;
            _sideFiringLeft.WidthRequest = 64;
            _sideFiringLeft.HorizontalOptions = LayoutOptions.Start;
            _sideFiringLeft.Margin = new Thickness(12, 0);
            _container.Add(_sideFiringLeft, 0, 1);

            var dotSideRight = CreateDot();
            dotSideRight.HorizontalOptions = LayoutOptions.End;
            dotSideRight.Margin = new Thickness(44, 30);
            _container.Add(dotSideRight, 0, 1);

            _sideFiringRight.HeightRequest = 64;
            _sideFiringRight.WidthRequest = 64;
            _sideFiringRight.HorizontalOptions = LayoutOptions.End;
            _sideFiringRight.Margin = new Thickness(12, 0);
            _container.Add(_sideFiringRight, 0, 1);
        }

        private void SetupBottomImages()
        {
            // The back-left and back-right images start 60 from the edges, so their dots sit at 60
            // + 32 = 92.
            var dotLeftBottom = CreateDot();
            dotLeftBottom.HorizontalOptions = LayoutOptions.Start;
            dotLeftBottom.Margin = new Thickness(92, 30);
            _container.Add(dotLeftBottom, 0, 2);

            _backLeft.HeightRequest = 64;
            _backLeft.WidthRequest = 64;
            _backLeft.HorizontalOptions = LayoutOptions.Start;
            _backLeft.Margin = new Thickness(60, 0);
            _container.Add(_backLeft, 0, 2);

            var dotRightBottom = CreateDot();
            dotRightBottom.HorizontalOptions = LayoutOptions.End;
            dotRightBottom.Margin = new Thickness(92, 30);
            _container.Add(dotRightBottom, 0, 2);

            _backRight.HeightRequest = 64;
            _backRight.WidthRequest = 64;
            _backRight.HorizontalOptions = LayoutOptions.End;
            _backRight.Margin = new Thickness(60, 0);
            _container.Add(_backRight, 0, 2);

            var dotCenterBottom = CreateDot();
            dotCenterBottom.HorizontalOptions = LayoutOptions.Center;
            // With Center alignment, equal left and right margins of 92 cancel out, so this dot
            // stays horizontally centered.
            dotCenterBottom.Margin = new Thickness(92, 30);
            _container.Add(dotCenterBottom, 0, 2);

            _backCenter.HeightRequest = 64;
            _backCenter.WidthRequest = 64;
            _backCenter.HorizontalOptions = LayoutOptions.Center;
            _container.Add(_backCenter, 0, 2);
        }

        /// <summary>
        /// Four 30×30 slots share the middle row with the listener icon. They are centered, then
        /// shifted 50 left or right, and pinned to the row's top (front) or bottom (back) edge.
        /// Being added last, they draw over every other view.
        /// </summary>
        private void SetupHeightImages()
        {
            _heightFrontLeft.HeightRequest = 30;
            _heightFrontLeft.WidthRequest = 30;
            _heightFrontLeft.HorizontalOptions = LayoutOptions.Center;
            _heightFrontLeft.VerticalOptions = LayoutOptions.Start;
            _heightFrontLeft.TranslationX = -50;
            _container.Add(_heightFrontLeft, 0, 1);

            _heightFrontRight.HeightRequest = 30;
            _heightFrontRight.WidthRequest = 30;
            _heightFrontRight.HorizontalOptions = LayoutOptions.Center;
            _heightFrontRight.VerticalOptions = LayoutOptions.Start;
            _heightFrontRight.TranslationX = 50;
            _container.Add(_heightFrontRight, 0, 1);

            _heightBackLeft.HeightRequest = 30;
            _heightBackLeft.WidthRequest = 30;
            _heightBackLeft.HorizontalOptions = LayoutOptions.Center;
            _heightBackLeft.VerticalOptions = LayoutOptions.End;
            _heightBackLeft.TranslationX = -50;
            _container.Add(_heightBackLeft, 0, 1);

            _heightBackRight.HeightRequest = 30;
            _heightBackRight.WidthRequest = 30;
            _heightBackRight.HorizontalOptions = LayoutOptions.Center;
            _heightBackRight.VerticalOptions = LayoutOptions.End;
            _heightBackRight.TranslationX = 50;
            _container.Add(_heightBackRight, 0, 1);
        }

        /// <summary>
        /// Returns a 4×4 Border whose corner radius of 2 makes it round, with no stroke. It is
        /// aligned to the top-left corner, so callers position it with alignment and margins.
        /// </summary>
        private View CreateDot()
        {
            var shape = new RoundRectangle
            {
                CornerRadius = 2
            };

            return new Border
            {
                WidthRequest = 4,
                HeightRequest = 4,
                StrokeShape = shape,
                StrokeThickness = 0,
                BackgroundColor = RalvinexColors.MetaGrey,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };
        }
    }
}
