/*
 * Holds the fixed list of action names a job may carry and checks a name against it by exact,
 * case-sensitive string match.
 */
namespace Wellara.Protocol;

public static class WellaraActions
{
    public const string SystemInfo = "system.info";
    public const string PythonInventory = "python.inventory";
    public const string AdminSmoke = "admin.smoke";
    public const string WorkloadRun = "workload.run";

    private static readonly HashSet<string> Allowed = new()
    {
        SystemInfo,
        PythonInventory,
        AdminSmoke,
        WorkloadRun,
    };

    public static bool IsAllowed(string action) => Allowed.Contains(action);

    /// <summary>
    /// Returns the same set as a read-only view, so callers can list the names but not change them
    /// through this property.
    /// </summary>
    public static IReadOnlyCollection<string> All => Allowed;
}
