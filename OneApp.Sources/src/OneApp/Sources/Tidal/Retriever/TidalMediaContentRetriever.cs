/*
 * Groups the four Tidal retrievers behind one object and hands each the same Lazy API wrapper, so
 * callers reach collection, editorial, detail and mix content from a single entry point.
 */
using OneApp.Sources.Tidal.Api;
namespace OneApp.Sources.Tidal.Retriever {
    public class TidalMediaContentRetriever {
        public TidalMediaContentRetriever(Lazy<ITidalApi> tidalApi) {
            MyCollection = new(tidalApi);
            Editorial = new(tidalApi);
            Details = new(tidalApi);
            Mixes = new(tidalApi);
        }

        public MyCollectionMediaRetriever MyCollection { get; }
        public EditorialsMediaRetriever Editorial { get; }
        public DetailsMediaRetriever Details { get; }
        public MixesMediaRetriever Mixes { get; }
    }
}
