/// <summary>
/// What a triggered event passes to its listeners.
/// </summary>
public class EventParam
{
}
