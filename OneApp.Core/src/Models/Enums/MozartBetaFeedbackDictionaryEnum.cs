/*
 * Keys for beta feedback dictionaries; the last five members are aliases of earlier ones.
 */
namespace OneApp.Core.Models.Enums;

public enum MozartBetaFeedbackDictionaryEnum
{
  Feature,
  OccurrenceRate,
  WorkAround,
  Product,
  Category,
  ConnectionType,
  Features = Category,
  Occurrance = OccurrenceRate,
  Products = Product,
  Sources = ConnectionType,
  YesNo = WorkAround
}
