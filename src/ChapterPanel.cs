/// <summary>
/// A stack panel with no behaviour beyond BasePanel's show and hide.
/// </summary>
public class ChapterPanel : BasePanel
{
}
