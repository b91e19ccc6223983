namespace Wellara.Protocol;

/// <summary>
/// Read-only projection of a device.
/// </summary>
/// <param name="DeviceId">Server-assigned device ID.</param>
/// <param name="DisplayName">Human-readable name of the device.</param>
/// <param name="AgentVersion">Version of the running agent.</param>
/// <param name="EnrolledAt">Timestamp when the device was enrolled.</param>
/// <param name="LastSeenAt">Timestamp of the most recent check-in, or null if never seen.</param>
/// <param name="LastSnapshot">Most recent system snapshot reported by the agent.</param>
public sealed record DeviceSummary(
    string DeviceId,
    string DisplayName,
    string AgentVersion,
    DateTimeOffset EnrolledAt,
    DateTimeOffset? LastSeenAt,
    SystemSnapshot LastSnapshot);
