/*
 * Object with no members and no links, used as the type parameter of delete requests.
 */
namespace OneApp.Dratedex.Api.Common;
public class EmptyBody : BnrLinklessObject
{
}
