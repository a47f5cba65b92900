namespace OneApp.Core.Models.Common.Text;

/// <summary>
///   Class for defining the SpanTextDecorations.
/// </summary>
public enum SpanTextDecorations
{
  /// <summary>
  /// Text decoration for a span.
  /// </summary>
  None,

  Underline,

  Strikethrough
}
