using System.Runtime.Serialization;

namespace OneApp.Core.Models.Enums;

/// <summary>
///   Language settings which can be set on the account with valid serialized values.
/// </summary>
public enum AccountMobileLanguage
{
  /// <summary>
  /// The EnumMember values are the codes sent to the server; the member names are not sent.
  /// </summary>
  [EnumMember(Value = "en")]
  En,

  [EnumMember(Value = "da")]
  Da,

  [EnumMember(Value = "de")]
  De,

  [EnumMember(Value = "fr")]
  Fr,

  [EnumMember(Value = "it")]
  It,

  [EnumMember(Value = "ja")]
  Ja,

  [EnumMember(Value = "ko")]
  Ko,

  [EnumMember(Value = "nb")]
  Nb,

  [EnumMember(Value = "nl")]
  Nl,

  /// <summary>
  /// No and Nb are separate codes and both are accepted.
  /// </summary>
  [EnumMember(Value = "no")]
  No,

  [EnumMember(Value = "pt")]
  Pt,

  [EnumMember(Value = "ru")]
  Ru,

  [EnumMember(Value = "sv")]
  Sv,

  /// <summary>
  /// The Chinese variants use lowercase region codes with a hyphen.
  /// </summary>
  [EnumMember(Value = "zh-cn")]
  Zhcn,

  [EnumMember(Value = "zh-tw")]
  Zhtw,
}
