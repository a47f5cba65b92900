/*
 * Builds one list row in code as a two-row, five-column grid: left image, title and subtitle, info
 * value, notification dot and right image. Each child's text, visibility, margins and row span are
 * bound by property name to the binding context, so the row changes its layout when the view
 * model's flags change. The parameterless constructor runs the setup steps in a fixed order, and
 * each step adds one or two children. Subclasses can place more views in the right-hand column
 * through AddContentRight.
 */
using OneApp.Controls.Converters;
using OneApp.Controls.Extensions;
using OneApp.Controls.Resources;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using CommunityToolkit.Maui.Converters;

namespace OneApp.Controls.Views.ListItems.Actions;

public class InfoActionCell
	: ActionCellBase
{
	/// <summary>
	/// Chains to the parameterless constructor so the whole grid and its bindings exist before the
	/// view model is assigned and the bindings resolve.
	/// </summary>
	public InfoActionCell(InfoActionCellViewModel viewModel) : this()
	{
		BindingContext = viewModel;
	}

	public InfoActionCell()
	{
		SetupGrid();

		SetupLeftImage();

		SetupTitle();

		SetupSubtitle();

		SetupInfoValue();

		SetupNotificationDot();

		SetupRightImage();
	}

	private void SetupGrid()
	{
		// The first column is 56 wide when GotLeftImage is true and 0 when false, so without an
		// image the title moves to the left edge.
		var productImageColumnDefinition = new ColumnDefinition();
		productImageColumnDefinition.SetBinding(
			ColumnDefinition.WidthProperty,
			new Binding
			{
				Path = "GotLeftImage",
				Converter = new ObjectToObjectConverter(true)
				{
					TrueObject = 56, 
					FalseObject = 0
				}
			});

		// Row 0 takes the remaining height and row 1 sizes to the subtitle; a title without a
		// subtitle spans both rows.
		RowDefinitions.Add(
			new RowDefinition
			{
				Height = new GridLength(1, GridUnitType.Star)
			});
		RowDefinitions.Add(
			new RowDefinition
			{
				Height = GridLength.Auto
			});

		ColumnDefinitions.Add(productImageColumnDefinition);
		ColumnDefinitions.Add(
			new ColumnDefinition
			{
				Width = GridLength.Auto
			});
		ColumnDefinitions.Add(
			new ColumnDefinition
			{
				Width = GridLength.Star
			});
		ColumnDefinitions.Add(
			new ColumnDefinition
			{
				Width = GridLength.Auto
			});
		ColumnDefinitions.Add(
			new ColumnDefinition
			{
				Width = GridLength.Auto
			});

		// The row is 48 high, or 96 when IsMultiline is true.
		this.SetBinding(VisualElement.HeightRequestProperty, "IsMultiline",
			converter: new ObjectToObjectConverter(true)
			{
				TrueObject = 96, 
				FalseObject = 48
			});

		// In multiline mode this adds 16 of padding above and below, leaving 64 of the 96 for
		// content; when IsMultiline turns false the trigger restores the padding.
		var multiLineTrigger = new DataTrigger(typeof(InfoActionCell))
		{
			Value = true,
			Binding = new Binding("IsMultiline")
		};
		multiLineTrigger.Setters.Add(
			new Setter
			{
				Property = PaddingProperty,
				Value = new Thickness(0, 16d)
			});
		Triggers.Add(multiLineTrigger);
	}

	private void SetupLeftImage()
	{
		// Sits in column 0 across both rows and is hidden when GotLeftImage is false; the many
		// image bindings are passed to CustomImage, which decides what to show.
		var image = new CustomImage
		{
			Margin = new Thickness(0, 0, 8, 0)
		};

		image.SetBinding(Image.SourceProperty, "ImageUrl");
		image.SetBinding(CustomImage.ExternalSpeakerAsStringProperty, "ExternalSpeakerAsString");
		image.SetBinding(CustomImage.AssetNameProperty, "ProductTypeAsString");
		image.SetBinding(CustomImage.ProductImageProperty, "ProductImageType");
		image.SetBinding(CustomImage.ProductInfoProperty, "ProductInfo");
		image.SetBinding(CustomImage.ProductTypeProperty, "ProductType");
		image.SetBinding(IsVisibleProperty, "GotLeftImage");

		image.SetBinding(CustomImage.LocalImageProperty, "LeftImage");
		image.SetBinding(CustomImage.IsSelectorImageProperty, "IsSelectorImage");
		image.SetBinding(CustomImage.FontImageProperty, "LeftFontImage");
		
		// Once bound, this replaces the initializer margin: GotProductImage true gives 8 at the
		// sides and 4 top and bottom; false gives 16 left, 8 right and 12 vertically, leaving 56 -
		// 24 = 32 of width for the image.
		image.SetBinding(MarginProperty, "GotProductImage",
			converter: new ObjectToObjectConverter(true)
			{
				TrueObject = new Thickness(8, 4),
				FalseObject = new Thickness(16, 12, 8, 12)
			});

		Grid.SetColumn(image, 0);
		Grid.SetRowSpan(image, 2);

		Add(image);
	}

	private void SetupTitle()
	{
		// Two labels share column 1, and GotProductImage shows only one of them: this B11Label
		// when it is false, the B12Label below when it is true.
		var titleLabel = new B11Label
		{
			VerticalOptions = LayoutOptions.Center
		};
		titleLabel.SetBinding(Label.TextProperty, "Title");
		titleLabel.SetBinding(Label.TextTypeProperty, "TextType");
		titleLabel.SetBinding(Label.MaxLinesProperty, "TitleLines");
		// Without a left image the image column is 0 wide, so this label supplies the 16 left
		// inset itself.
		titleLabel.SetBinding(MarginProperty, "GotLeftImage",
			converter: new ObjectToObjectConverter(true)
			{
				TrueObject = new Thickness(0, 0, 8, 0),
				FalseObject = new Thickness(16, 0, 8, 0)
			});
		titleLabel.SetBinding(IsVisibleProperty, "GotProductImage",
			converter: new InvertedBoolConverter());
		// With a subtitle the title stays in row 0 and aligns to the bottom so it sits just above
		// the subtitle; without one it spans both rows and is centered.
		titleLabel.SetBinding(Grid.RowSpanProperty, "GotSubTitle",
			converter: new ObjectToObjectConverter(true)
			{
				TrueObject = 1,
				FalseObject = 2
			});
		titleLabel.SetBinding(Label.VerticalTextAlignmentProperty, "GotSubTitle",
			converter: new ObjectToObjectConverter(true)
			{
				TrueObject = TextAlignment.End,
				FalseObject = TextAlignment.Center
			});

		Grid.SetColumn(titleLabel, 1);

		Add(titleLabel);

		// The initial MaxLines of 2 is replaced once the TitleLines binding supplies a value.
		var productImageTitleLabel = new B12Label
		{
			MaxLines = 2,
			VerticalOptions = LayoutOptions.Center
		};
		productImageTitleLabel.SetBinding(IsVisibleProperty, "GotProductImage");
		productImageTitleLabel.SetBinding(Label.TextProperty, "Title");
		productImageTitleLabel.SetBinding(Label.MaxLinesProperty, "TitleLines");
		productImageTitleLabel.SetBinding(Label.VerticalTextAlignmentProperty, "GotSubTitle",
			converter: new ObjectToObjectConverter(true)
			{
				TrueObject = TextAlignment.End,
				FalseObject = TextAlignment.Center
			});
		productImageTitleLabel.SetBinding(Grid.RowSpanProperty, "GotSubTitle",
			converter: new ObjectToObjectConverter(true)
			{
				TrueObject = 1,
				FalseObject = 2
			});
		Grid.SetColumn(productImageTitleLabel, 1);

		Add(productImageTitleLabel);
	}

	private void SetupSubtitle()
	{
		// Its 16 left margin matches the title's margin when there is no left image, which keeps
		// the two texts aligned.
		var subtitleLabel = new B21Label
		{
			VerticalTextAlignment = TextAlignment.Start,
			MaxLines = 1,
			Margin = new Thickness(16, 0, 0, 5)
		};

		var imageTrigger = new DataTrigger(typeof(B21Label))
		{
			Value = true,
			Binding = new Binding("GotLeftImage")
		};
		// With a left image the subtitle also spans the info-value column, and its left margin
		// drops to 0 to match the title.
		imageTrigger.Setters.Add(new Setter 
		{ 
			Property = Grid.ColumnSpanProperty, 
			Value = 2 
		});
		imageTrigger.Setters.Add(new Setter
		{ 
			Property = MarginProperty, 
			Value = new Thickness(0, 0, 0, 5) 
		});
		subtitleLabel.Triggers.Add(imageTrigger);

		var productImageTrigger = new DataTrigger(typeof(B21Label))
		{
			Value = true,
			Binding = new Binding("GotProductImage")
		};
		subtitleLabel.Triggers.Add(productImageTrigger);

		subtitleLabel.SetBinding(IsVisibleProperty, "GotSubTitle");
		subtitleLabel.SetBinding(Label.TextProperty, "SubTitle");

		Grid.SetRow(subtitleLabel, 1);
		Grid.SetColumn(subtitleLabel, 1);

		Add(subtitleLabel);
	}

	private void SetupInfoValue()
	{
		// Spans both rows in column 2; a null InfoValue is shown as a single space.
		var infoValue = new B11Label
		{
			MinimumWidthRequest = 50,
			TextColor = RalvinexColors.MetaGrey,
			VerticalTextAlignment = TextAlignment.Center,
			HorizontalTextAlignment = TextAlignment.End,
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Center,
			Margin = new Thickness(0),
			LineBreakMode = LineBreakMode.TailTruncation
		};
		infoValue.SetBinding(Label.TextProperty, new Binding("InfoValue") { TargetNullValue = " " });
		// When there is no right image, this adds 16 on the right so the text does not touch the
		// row's edge.
		var rightImageTrigger = new DataTrigger(typeof(B11Label))
		{
			Value = false,
			Binding = new Binding("GotRightImage")
		};
		rightImageTrigger.Setters.Add(new Setter
		{
			Property = MarginProperty,
			Value = new Thickness(0, 0, 16, 0)
		});
		infoValue.Triggers.Add(rightImageTrigger);

		Grid.SetColumn(infoValue, 2);
		Grid.SetRowSpan(infoValue, 2);

		Add(infoValue);
	}

	private void SetupNotificationDot()
	{
		// An 8-by-8 dot in column 3, shown only when IsNotificationDotVisible is true.
		var ellipse = new Microsoft.Maui.Controls.Shapes.Ellipse
		{
			Fill = RalvinexColors.RalvinexYellow,
			HeightRequest = 8,
			WidthRequest = 8,
			Margin = new Thickness(4, 0, 0, 0),
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center
		};

		ellipse.SetBinding(IsVisibleProperty, "IsNotificationDotVisible");

		Grid.SetRowSpan(ellipse, 2);
		Grid.SetColumn(ellipse, 3);

		Add(ellipse);
	}

	private void SetupRightImage()
	{
		var image = new CustomImage
		{
			Margin = new Thickness(8, 0),
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.End
		};

		image.SetBinding(IsVisibleProperty, "GotRightImage");
		image.SetBinding(CustomImage.LocalImageProperty, "RightImage");
		image.SetBinding(CustomImage.FontImageProperty, "RightFontImage");
		image.SetBinding(CustomImage.FontImageColorProperty, "RightFontImageColor");

		// The image is visible only when GotRightImage is true, so this margin of 16, 12, 8, 12 is
		// in effect whenever it shows; the initializer's margin applies only while it is hidden.
		var rightImageTrigger = new DataTrigger(typeof(CustomImage))
		{
			Value = true,
			Binding = new Binding("GotRightImage")
		};
		rightImageTrigger.Setters.Add(new Setter
		{
			Property = MarginProperty,
			Value = new Thickness(16, 12, 8, 12)
		});
		image.Triggers.Add(rightImageTrigger);

		Grid.SetRowSpan(image, 2);
		Grid.SetColumn(image, 4);

		Add(image);
	}

	/// <summary>
	/// Uses column 4, the same column as the right image. The view stays in row 0 unless
	/// fillsVertical is true, in which case it spans both rows.
	/// </summary>
	protected void AddContentRight(View view, bool fillsVertical = false)
	{
		Grid.SetColumn(view, 4);

		Add(view);

		if (fillsVertical)
		{
			Grid.SetRowSpan(view, 2);
		}
	}
}
