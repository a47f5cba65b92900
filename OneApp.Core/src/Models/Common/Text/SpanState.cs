namespace OneApp.Core.Models.Common.Text;

/// <summary>
///   Class for defining the state of the Span.
///   Its used as a template to define the visual properties from the state to be displayed within UI layer.
/// </summary>
public enum SpanState
{
  /// <summary>
  /// Each state needs a matching style in the UI layer.
  /// </summary>
  Default,

  Error,

  Success,

  Warning,

  Black,

  Grey,

  HighlightGrey,

  Link = Black,

  Active = Grey,

  Disabled = HighlightGrey,

  Normal = Default,

  Negative = Error,
}
