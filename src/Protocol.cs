/*
 * Immutable records describing agent jobs, the job completion request and response, and host, disk
 * and Python tool snapshots; job payloads and results stay as raw JsonElement values.
 */
using System.Text.Json;

namespace Wellara.Protocol;

/// <summary>
/// Attempt defaults to 1 when the caller does not supply it.
/// </summary>
public sealed record AgentJob(string Id, string DeviceId, string Action, JsonElement Payload, DateTimeOffset CreatedAt, int Attempt = 1);

public sealed record CompleteJobRequest(string DeviceId, string Status, JsonElement? Result, string? Error);

public sealed record CompleteJobResponse(string JobId, string Status, DateTimeOffset CompletedAt);

/// <summary>
/// The memory totals are nullable, so an unknown value can be carried as null instead of zero.
/// </summary>
public sealed record SystemSnapshot(
    string HostName,
    string OsDescription,
    string OsArchitecture,
    string ProcessArchitecture,
    int ProcessorCount,
    long UptimeSeconds,
    ulong? TotalMemoryBytes,
    ulong? AvailableMemoryBytes,
    bool IsElevated,
    IReadOnlyList<DiskSnapshot> Disks);

public sealed record DiskSnapshot(string Name, string Format, long TotalBytes, long AvailableBytes);

public sealed record PythonInventory(IReadOnlyList<ToolProbe> Tools, DateTimeOffset CollectedAt);
