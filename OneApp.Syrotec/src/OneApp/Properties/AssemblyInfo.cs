using System.Runtime.CompilerServices;

// The Baldwin framing, serializer and transmission types are internal; the app's tests reach them.
[assembly: InternalsVisibleTo("OneApp.Tests")]
