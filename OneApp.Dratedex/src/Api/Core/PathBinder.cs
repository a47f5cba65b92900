/*
 * Fills the {name} placeholders of a link's path and, once every placeholder is filled, creates a
 * request builder for the link's product.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace OneApp.Dratedex.Api.Core
{
	public class PathBinder<T> where T : IBnrObject
	{
		private static readonly Regex ParameterArgRegex =
			new Regex(@"\{([^}]*)\}", RegexOptions.IgnoreCase);

		private readonly BnrTemplatedLink<T> _parent;
		/// <summary>
		/// Each BindParam replaces text in this copy, so the link's own Path stays templated.
		/// </summary>
		private string _boundPath;

		public PathBinder(string path, BnrTemplatedLink<T> parent)
		{
			_boundPath = path;
			_parent = parent;
		}

		public PathBinder<T> BindParam(string key, string value)
		{
			// Replaces every occurrence of {key}; null binds as empty text, and a key absent from
			// the path changes nothing.
			_boundPath = _boundPath.Replace("{" + key + "}", value ?? string.Empty);
			return this;
		}

		public PathBinder<T> BindParam(string key, int? value)
		{
			_boundPath = _boundPath.Replace("{" + key + "}", !value.HasValue ? string.Empty : value.Value.ToString());
			return this;
		}

		public Builder<T> GetRequestBuilder()
		{
			// Example: "/svc/items/{id}" with BindParam("id", 5) becomes "/svc/items/5" and
			// passes; left unbound, it fails listing "{id}".
			if (_parent.ProtocolApi == null)
				throw new InvalidOperationException("Trying to access link without bound product");
			if (_parent.IsRelativePath())
				throw new InvalidOperationException("Trying to access link without bound parent path");
			if (!IsFullyBound())
				throw new InvalidOperationException(
					"Trying to access link before binding all parameters. Unbound: " +
					string.Join(",", GetUnboundParameters()));
			return new Builder<T>(_parent.ProtocolApi).Resolve(_boundPath);
		}

		private bool IsFullyBound()
		{
			// Any brace left, even one that came from a bound value, counts as unbound.
			return !_boundPath.Contains("{") && !_boundPath.Contains("}");
		}

		private List<string> GetUnboundParameters()
		{
			var results = new List<string>();
			var match = ParameterArgRegex.Match(_boundPath);
			while (match.Success)
			{
				results.Add(match.Value);
				match = match.NextMatch();
			}

			return results;
		}
	}
}
