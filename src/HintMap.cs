/// <summary>
/// The hint of a map location.
/// </summary>
public class HintMap : HintInScene
{
}
