/*
 * Shows a shadowless frame holding a title centred above a subtitle, with each label's text and
 * colour bound to this control's own bindable properties. The constructor builds the content once.
 * Because both labels use the control itself as binding context, setting Title, Subtitle,
 * TitleColor or SubtitleColor later updates the labels without rebuilding anything. Title and
 * Subtitle start as empty strings, so an unset item shows two blank lines.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem
{
	public class ColorItem : Frame
	{
		/// <summary>
		/// Flows one way from this control into the title label; the label never writes back.
		/// </summary>
		public static readonly BindableProperty TitleProperty = BindableProperty.Create(
			nameof(Title),
			typeof(string),
			typeof(ColorItem),
			string.Empty,
			BindingMode.OneWay);

		public static readonly BindableProperty SubtitleProperty = BindableProperty.Create(
			nameof(Subtitle),
			typeof(string),
			typeof(ColorItem),
			string.Empty,
			BindingMode.OneWay);

		/// <summary>
		/// Both colours default to RalvinexBlack, so text stays visible when no colour is set.
		/// </summary>
		public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(
			nameof(TitleColor),
			typeof(Color),
			typeof(ColorItem),
			RalvinexColors.RalvinexBlack,
			BindingMode.OneWay);

		public static readonly BindableProperty SubtitleColorProperty = BindableProperty.Create(
			nameof(SubtitleColor),
			typeof(Color),
			typeof(ColorItem),
			RalvinexColors.RalvinexBlack,
			BindingMode.OneWay);

		public ColorItem()
		{
			HasShadow = false;
			// Runs after HasShadow is set, so the content is built on a frame that already has its
			// final look.
			GenerateDesign();
		}

		public string Title
		{
			get => (string)GetValue(TitleProperty);
			set => SetValue(TitleProperty, value);
		}

		public string Subtitle
		{
			get => (string)GetValue(SubtitleProperty);
			set => SetValue(SubtitleProperty, value);
		}

		public Color TitleColor
		{
			get => (Color)GetValue(TitleColorProperty);
			set => SetValue(TitleColorProperty, value);
		}

		public Color SubtitleColor
		{
			get => (Color)GetValue(SubtitleColorProperty);
			set => SetValue(SubtitleColorProperty, value);
		}

		private void GenerateDesign()
		{
			var titleLabel = new B22Label
			{
				HorizontalTextAlignment = TextAlignment.Center
			};
			
			// The binding paths are property names, so they resolve only because BindingContext is
			// set to this control below; renaming a property without changing its path leaves the
			// label unbound.
			titleLabel.SetBinding(Label.TextProperty, nameof(Title));
			titleLabel.SetBinding(Label.TextColorProperty, nameof(TitleColor));
			titleLabel.BindingContext = this;

			var subTitleLabel = new B21Label
			{
				HorizontalTextAlignment = TextAlignment.Center
			};

			subTitleLabel.SetBinding(Label.TextProperty, nameof(Subtitle));
			subTitleLabel.SetBinding(Label.TextColorProperty, nameof(SubtitleColor));
			subTitleLabel.BindingContext = this;

			// Spacing 0 keeps the subtitle directly under the title, and the pair is centred
			// vertically inside the frame.
			var adjacentLabelsLayout = new StackLayout
			{
				Spacing = 0,
				VerticalOptions = LayoutOptions.Center,
				Children =
				{
					titleLabel,
					subTitleLabel
				}
			};

			Content = adjacentLabelsLayout;
		}
	}
}
