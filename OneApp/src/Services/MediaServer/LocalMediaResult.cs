/*
 * Pairs a content type with a content stream, rejecting null arguments and any stream that cannot
 * be both read and sought.
 */
using static OneApp.Utilities.Extensions.ObjectExtensions;

namespace OneApp.Services.MediaServer;

public class LocalMediaResult {

    public LocalMediaResult(string contentType, Stream contentStream) {
        ContentType = contentType.ThrowIfParameterIsNull(nameof(contentType));
        contentStream.ThrowIfParameterIsNull(nameof(contentStream));
            
        // Both checks must pass; a write-only or forward-only stream throws ArgumentException
        // before either property is set.
        if (!contentStream.CanRead || !contentStream.CanSeek) {
            throw new ArgumentException("The content stream must be readable and seekable.");
        }
            
        ContentStream = contentStream;
    }

    public string ContentType { get; }
    public Stream ContentStream { get; }
}
