/*
 * Holds an error to display: a title, a subtitle, a button state and settable extras. The
 * constructors chain down to the parameterless one, which sets both texts to empty and creates a
 * fresh button state. Shorter overloads therefore leave the parts they don't take at those
 * defaults rather than at null.
 */
namespace OneApp.Core.Models.Messaging
{
	using System.Text;
	using Product;

	public class ErrorMessageBlock
	{
		public ErrorMessageBlock(
			string title,
			string subtitle,
			ErrorMessageButtonState buttonState) : this(
			title,
			subtitle)
		{
			ButtonState = buttonState;
		}

		public ErrorMessageBlock(
			string title,
			string subtitle) : this(
			title)
		{
			Subtitle = subtitle;
		}

		public ErrorMessageBlock(string title) : this()
		{
			Title = title;
		}

		public ErrorMessageBlock()
		{
			Title = string.Empty;
			Subtitle = string.Empty;
			ButtonState = ErrorMessageButtonState.Create();
		}

		public string Title { get; }
		public string Subtitle { get; }
		public ErrorMessageButtonState ButtonState { get; }
		public ProductInfo ProductInfo { get; set; }
		public bool AddErrorImage { get; set; }
		public string PrimaryButtonText { get; set; }

		public string ToLogString()
		{
			// Joins title and subtitle with a semicolon, so Failed and Retry give Failed;Retry,
			// and an empty subtitle leaves a trailing semicolon.
			var result = new StringBuilder(Title);
			result.Append(";" + Subtitle);
			return result.ToString();
		}
	}
}
