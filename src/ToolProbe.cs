namespace Wellara.Protocol;

/// <summary>
/// A self-reported availability probe for one CLI tool on one agent.
/// </summary>
/// <param name="Tool">Name of the probed tool.</param>
/// <param name="Path">Path to the executable.</param>
/// <param name="Version">Version reported by the tool.</param>
/// <param name="Available">True when the tool was found and usable.</param>
/// <param name="Error">Error text on probe failure.</param>
public sealed record ToolProbe(
    string Tool,
    string Path,
    string Version,
    bool Available,
    string Error);
