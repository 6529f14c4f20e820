/// <summary>
/// Adds nothing to HintInScene; code tells the two apart only by type.
/// </summary>
public class HintChangeScene : HintInScene
{
}
