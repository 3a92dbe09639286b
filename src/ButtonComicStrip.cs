/// <summary>
/// Button whose activation simply calls the OnMouseDown method it inherits.
/// </summary>
public class ButtonComicStrip : ZaltariaButton
{
    protected override void ButtonActivated()
    {
        OnMouseDown();
    }
}
