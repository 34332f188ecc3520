/*
 * Holds an optional request id and reports whether one is present.
 */
namespace Samples.Models;

public class ErrorViewModel
{
    public string? RequestId { get; set; }

    public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);
}
