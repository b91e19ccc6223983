/*
 * Defines immutable records for the messages exchanged when a device enrolls with a code, sends
 * heartbeats, leases jobs and has jobs created for it.
 */
using System.Text.Json;

namespace Wellara.Protocol;

public sealed record EnrollRequest(
    string DeviceId,
    string DisplayName,
    string EnrollmentCode,
    string AgentVersion);

public sealed record EnrollResponse(
    string DeviceId,
    string DeviceToken,
    DateTimeOffset EnrolledAt);

/// <summary>
/// TtlMinutes defaults to 30 when a caller leaves it out.
/// </summary>
public sealed record CreateEnrollmentRequest(
    string DeviceId,
    string DisplayName,
    int TtlMinutes = 30);

public sealed record CreateEnrollmentResponse(
    string DeviceId,
    string EnrollmentCode,
    DateTimeOffset ExpiresAt);

public sealed record HeartbeatRequest(
    string DeviceId,
    string AgentVersion,
    SystemSnapshot Snapshot);

public sealed record LeaseJobRequest(
    string DeviceId,
    string AgentVersion);

/// <summary>
/// Payload stays an untyped JsonElement, so this record does not fix its shape.
/// </summary>
public sealed record CreateJobRequest(
    string DeviceId,
    string Action,
    JsonElement Payload);
