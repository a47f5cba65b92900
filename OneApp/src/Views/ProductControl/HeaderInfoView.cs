/*
 * Shows one centered header label at the bottom of its area, on a transparent background, and
 * animates text changes; touch input is ignored.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Effects;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Specifics;

namespace OneApp.Views.ProductControl;

public class HeaderInfoView : ProductControlHeaderInfoViewBase {
	public HeaderInfoView() : base(animate: true) {
		_text.HorizontalTextAlignment = TextAlignment.Center;
		_text.VerticalOptions = LayoutOptions.End;
		_text.Margin = new Thickness(0, 0, 0, 8);
		BackgroundColor = Colors.Transparent;
		Padding = new Thickness(0, 0);

		Content = _text;
	}

	private readonly B11Label _text = new();

	const double MaxScroll = 100;

	/// <summary>
	/// Null fades the whole view out. Text that replaces existing text fades only the label out and
	/// back in. Text that arrives when the label is empty fades the whole view in. Being async
	/// void, callers cannot await it, so a quick second call can interleave with running fades.
	/// </summary>
	public async void SetText(string? text) {
		if (text == null) {
			_text.Text = string.Empty;
			await this.FadeTo(0);
		}
		else if (!string.IsNullOrEmpty(_text.Text)) {
			await _text.FadeTo(0);
			_text.Text = text;
			await _text.FadeTo(1);
		}
		else {
			_text.Text = text;
			await this.FadeTo(1);
		}
	}

	protected override void OnTouched(TouchBOEventArgs args) {
	}
}
