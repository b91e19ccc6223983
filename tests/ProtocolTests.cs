/*
 * Checks the Wellara.Protocol contract records against JSON written with web defaults (camelCase
 * names), either by reading literal JSON or by serializing a value and reading it back. It covers
 * the action allow-list, the defaults filled in when fields are absent, and JsonElement payloads
 * kept as raw text. Members holding collections or JsonElement are checked apart from the rest:
 * the rest is compared after a with-expression blanks that member on both sides.
 */
using System.Text.Json;
using Xunit;

namespace Wellara.Protocol.Tests;

public class ProtocolTests
{
    static readonly JsonSerializerOptions Web = new(JsonSerializerDefaults.Web);
    static readonly DateTimeOffset At = new(2026, 12, 14, 3, 0, 0, TimeSpan.Zero);
    static readonly DiskSnapshot[] NoDisks = [];

    static T Read<T>(string json) => JsonSerializer.Deserialize<T>(json, Web)!;

    /// <summary>
    /// Serializing then reading back with the same options means a member that fails in either
    /// direction makes the equality assertion fail.
    /// </summary>
    static T RoundTrip<T>(T value) => Read<T>(JsonSerializer.Serialize(value, Web));

    static SystemSnapshot Snapshot() => new("lab-01", "Linux", "X64", "X64", 2, 600, null, null, false,
        [new("/", "ext4", 100, 40), new("/data", "xfs", 200, 150)]);

    static void AssertSnapshot(SystemSnapshot expected, SystemSnapshot actual)
    {
        // Assert.Equal on collections compares the disks element by element, which record equality
        // on the whole snapshot would not.
        Assert.Equal(expected.Disks, actual.Disks);
        // Swapping in the same empty array on both sides leaves only the scalar fields to decide
        // record equality.
        Assert.Equal(expected with { Disks = NoDisks }, actual with { Disks = NoDisks });
    }

    [Fact]
    public void ActionAllowList()
    {
        string[] actions = [WellaraActions.SystemInfo, WellaraActions.PythonInventory, WellaraActions.AdminSmoke, WellaraActions.WorkloadRun];
        Assert.All(actions, action => Assert.True(WellaraActions.IsAllowed(action)));
        // Sorting both sides ordinally ignores the order of All but fails if All has any action
        // beyond these four.
        Assert.Equal(actions.Order(StringComparer.Ordinal), WellaraActions.All.Order(StringComparer.Ordinal));
        // A near-miss spelling and an unknown action are both refused.
        Assert.False(WellaraActions.IsAllowed("System.Info"));
        Assert.False(WellaraActions.IsAllowed("shell.exec"));
    }

    [Fact]
    public void Enrollment()
    {
        // An omitted ttlMinutes defaults to 30, and an explicit 5 overrides it.
        Assert.Equal(30, Read<CreateEnrollmentRequest>("""{"deviceId":"d1","displayName":"Lab"}""").TtlMinutes);
        Assert.Equal(5, Read<CreateEnrollmentRequest>("""{"deviceId":"d1","displayName":"Lab","ttlMinutes":5}""").TtlMinutes);
        var request = new EnrollRequest("d1", "Lab", "code-123", "1.0.0");
        Assert.Equal(request, RoundTrip(request));
        var response = new EnrollResponse("d1", "token", At);
        Assert.Equal(response, RoundTrip(response));
    }

    [Fact]
    public void Heartbeat()
    {
        var beat = new HeartbeatRequest("d1", "1.0.0", Snapshot());
        var back = RoundTrip(beat);
        Assert.Equal(beat with { Snapshot = null! }, back with { Snapshot = null! });
        AssertSnapshot(beat.Snapshot, back.Snapshot);
    }

    [Fact]
    public void JobQueue()
    {
        // A missing payload leaves a default JsonElement, whose ValueKind is Undefined rather than
        // Null.
        Assert.Equal(JsonValueKind.Undefined, Read<CreateJobRequest>("""{"deviceId":"d1","action":"system.info"}""").Payload.ValueKind);
        Assert.Equal("""{"n":1}""", Read<CreateJobRequest>("""{"deviceId":"d1","action":"system.info","payload":{"n":1}}""").Payload.GetRawText());
        // Attempt defaults to 1 when the JSON omits it.
        Assert.Equal(1, Read<AgentJob>("""{"id":"j1","deviceId":"d1","action":"system.info","payload":{},"createdAt":"2026-12-14T03:00:00Z"}""").Attempt);
        var bare = Read<CompleteJobRequest>("""{"deviceId":"d1","status":"succeeded"}""");
        Assert.Null(bare.Result);
        Assert.Null(bare.Error);
        var full = Read<CompleteJobRequest>("""{"deviceId":"d1","status":"failed","result":[1],"error":"boom"}""");
        // The result keeps its raw JSON, so "[1]" comes back as the same text.
        Assert.Equal(("[1]", "boom"), (full.Result?.GetRawText(), full.Error));
        var lease = new LeaseJobRequest("d1", "1.0.0");
        Assert.Equal(lease, RoundTrip(lease));
        var done = new CompleteJobResponse("j1", "succeeded", At);
        Assert.Equal(done, RoundTrip(done));
    }

    [Fact]
    public void DeviceAndJobViews()
    {
        var device = new DeviceSummary("d1", "Lab", "1.0.0", At, null, Snapshot());
        var readDevice = RoundTrip(device);
        Assert.Equal(device with { LastSnapshot = null! }, readDevice with { LastSnapshot = null! });
        AssertSnapshot(device.LastSnapshot, readDevice.LastSnapshot);
        var job = new JobSummary("j1", "d1", WellaraActions.SystemInfo, "succeeded", 1, At, At, At,
            JsonDocument.Parse("""{"ok":true}""").RootElement, null);
        var readJob = RoundTrip(job);
        // JsonElement is compared by raw text before the record is compared with Result nulled
        // out.
        Assert.Equal(job.Result?.GetRawText(), readJob.Result?.GetRawText());
        Assert.Equal(job with { Result = null }, readJob with { Result = null });
    }

    [Fact]
    public void PythonToolInventory()
    {
        // The second entry models a tool that was not found: empty path and version, false, and
        // the error text.
        var inventory = new PythonInventory(
            [new("python3", "/usr/bin/python3", "3.11.6", true, ""), new("uv", "", "", false, "uv: not found")], At);
        var back = RoundTrip(inventory);
        Assert.Equal(inventory.Tools, back.Tools);
        Assert.Equal(inventory.CollectedAt, back.CollectedAt);
    }
}
