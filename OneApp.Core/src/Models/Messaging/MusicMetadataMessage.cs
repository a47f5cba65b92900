/*
 * Hub message wrapping the MusicMetadata passed at construction; Sender is not set.
 */
namespace OneApp.Core.Models.Messaging
{
	using Content;

	public class MusicMetadataMessage : ITinyMessage
	{
		public MusicMetadataMessage(MusicMetadata metadata)
		{
			Metadata = metadata;
		}
		public MusicMetadata Metadata { get; }

		public object Sender { get; }
	}
}
