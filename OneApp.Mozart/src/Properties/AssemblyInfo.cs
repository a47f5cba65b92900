using System.Runtime.CompilerServices;

// The part's tests (tests/OneApp.Tests/Mozart) reach its internal classes, such as the HTTP client.
[assembly: InternalsVisibleTo("OneApp.Tests")]
