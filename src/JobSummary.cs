using System.Text.Json;

namespace Wellara.Protocol;

/// <summary>
/// Read-only projection of a job.
/// </summary>
/// <param name="Id">Server-assigned job ID.</param>
/// <param name="DeviceId">Target device.</param>
/// <param name="Action">Action the job performs.</param>
/// <param name="Status">Current job status.</param>
/// <param name="Attempts">Number of attempts made.</param>
/// <param name="CreatedAt">Timestamp when the job was queued.</param>
/// <param name="LeasedAt">Timestamp of the most recent lease, or null.</param>
/// <param name="CompletedAt">Timestamp when the job completed, or null.</param>
/// <param name="Result">Result JSON, or null.</param>
/// <param name="Error">Error string, or null.</param>
public sealed record JobSummary(
    string Id,
    string DeviceId,
    string Action,
    string Status,
    int Attempts,
    DateTimeOffset CreatedAt,
    DateTimeOffset? LeasedAt,
    DateTimeOffset? CompletedAt,
    JsonElement? Result,
    string? Error);
