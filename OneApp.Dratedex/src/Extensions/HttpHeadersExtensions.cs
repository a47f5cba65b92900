using System.Collections.Generic;
using System.Net.Http.Headers;

namespace OneApp.Dratedex.Extensions
{
	public static class HttpHeadersExtensions
	{
		public static IEnumerable<string> GetValuesOrDefault(this HttpHeaders headers, string name, IEnumerable<string> defaultValues)
		{
			return headers.TryGetValues(name, out var values) ? values : defaultValues;
		}
	}
}
