/*
 * Describes one registration lookup by plate or VIN, and its outcome: a success flag with optional
 * error text, caught exception and result.
 */
using System;

namespace GARDANIA.RegoCheck.Core.Models;

public class SearchRequest
{
    public SearchByOption SearchBy { get; set; }
    public string VIN { get; set; }
    public string Plate { get; set; }
    public bool ShowSearchAgainButton { get; set; }
}

public class SearchResponse
{
    public bool IsSuccess { get; set; }
    public string? ErrorMessage { get; set; }
    public Exception? InnerException { get; set; }
    public SearchResult? Result { get; set; }
}
