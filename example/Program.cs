using System.Text.Json;
using Wellara.Protocol;

// Reads one CreateJobRequest as JSON from standard input and says whether its action is allowed.
var request = JsonSerializer.Deserialize<CreateJobRequest>(
    Console.In.ReadToEnd(), new JsonSerializerOptions(JsonSerializerDefaults.Web))!;

if (WellaraActions.IsAllowed(request.Action))
{
    Console.WriteLine($"allowed: action {request.Action}, device {request.DeviceId}, payload {request.Payload.ValueKind}");
}
else
{
    Console.WriteLine($"refused: action \"{request.Action}\"; allowed: {string.Join(", ", WellaraActions.All)}");
}
