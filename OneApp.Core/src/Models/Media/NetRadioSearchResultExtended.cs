/*
 * Wraps one page of net radio search results together with the search term and the country-filter
 * flag, and records whether the search succeeded. Both constructors are private, so instances come
 * only from the static factories. Success copies the paging data from a NetRadioSearchResult,
 * Failed gives an empty unsuccessful result, and None gives an empty successful one.
 */
using System.Collections.Generic;

namespace OneApp.Core.Models.Media;

public class NetRadioSearchResultExtended
{
    private NetRadioSearchResultExtended()
    {
        Term = string.Empty;
        SkipCount = 0;
        TotalCount = 0;
        Items = new List<NetRadioInfo>();
        IsSuccess = false;
    }

    private NetRadioSearchResultExtended(bool filterByCurrentCountry, string term, int skipCount, int totalCount, List<NetRadioInfo> items)
    {
        FilterByCurrentCountry = filterByCurrentCountry;
        Term = term;
        SkipCount = skipCount;
        TotalCount = totalCount;
        Items = items;
        IsSuccess = true;
    }

    public bool IsSuccess { get; private set; }

    public bool FilterByCurrentCountry { get; private set; }

    public string Term { get; private set; }

    public int SkipCount { get; private set; }

    public int TotalCount { get; private set; }

    public List<NetRadioInfo> Items { get; private set; }
        
    /// <summary>
    /// More results remain when the total is larger than skipped plus loaded items. For example, a
    /// total of 50 with a skip of 20 and 20 items gives 50 &gt; 40, so this is true.
    /// </summary>
    public bool HasMorePages => TotalCount > SkipCount + Items.Count;

    public static NetRadioSearchResultExtended Success(string term, bool filterByCurrentCountry, NetRadioSearchResult result) => new NetRadioSearchResultExtended(filterByCurrentCountry, term, result.SkipCount, result.TotalCount, result.Results);

    public static NetRadioSearchResultExtended Failed() => new NetRadioSearchResultExtended();

    public static NetRadioSearchResultExtended None() => new NetRadioSearchResultExtended() {IsSuccess = true};

    /// <summary>
    /// Equality and hashing use only Term, so different pages of the same search term compare
    /// equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is NetRadioSearchResultExtended rs)
            return string.Equals(rs.Term, Term);
        return false;
    }

    public override int GetHashCode()
    {
        return Term.GetHashCode();
    }
}
