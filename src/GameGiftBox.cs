/// <summary>
/// The run's name for the gift box: the same box, GiftBox does the work.
/// </summary>
public class GameGiftBox : GiftBox
{
}
