/// <summary>
/// Empty message sent through the event aggregator; every pool created with shouldShrink runs
/// Shrink when one arrives.
/// </summary>
public class ClearObjectPoolCommand
{
    public ClearObjectPoolCommand() { }
}
