/// <summary>
/// A contract for an identified on/off item whose toggle event passes the item itself.
/// </summary>
public delegate void OnToggleEvent(IToggable toggable);

public interface IToggable
{
    int Id { get; set; }

    bool IsOn { get; set; }

    event OnToggleEvent OnToggle;

    void ToggleOn();

    void ToggleOff();
}
