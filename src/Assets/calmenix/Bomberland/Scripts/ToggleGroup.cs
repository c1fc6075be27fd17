/*
 * Keeps at most one of a set of toggables switched on. Subclasses must call StoreToggables before
 * InitializeGroup, StartListener or SetPage, since each of these indexes the stored array. Toggle
 * events from the items switch the active item. Toggling the active item again clears the
 * selection only when withNullSelection is set.
 */
using UnityEngine;

public class ToggleGroup : MonoBehaviour
{
    public bool withNullSelection = false;
    protected IToggable[] toggables;
    protected IToggable activeToggable;

    public IToggable ActiveToggable
    {
        get { return activeToggable; }
    }

    public virtual void InitializeGroup()
    {
        HandleInitializationProperties();
    }

    public virtual void StartListener()
    {
        SetEventListener();
    }

    public virtual void FinalizeGroup()
    {
        RemoveEventListener();
    }

    protected void StoreToggables<T>(T[] items) where T : IToggable
    {
        // Each item's Id is overwritten with its array index, which HandleToggle compares and
        // SetPage relies on.
        toggables = new IToggable[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            toggables[i] = items[i];
            toggables[i].Id = i;
        }
    }

    protected void HandleExternalToggle(IToggable togglable = null)
    {
        if (togglable != null)
            HandleToggle(togglable);
        else if (ActiveToggable != null)
            HandleActiveToggable();
    }

    private void HandleToggle(IToggable togglable)
    {
        // Toggling the already active item deselects it only when withNullSelection is true;
        // otherwise nothing changes.
        if (ActiveToggable == null || togglable.Id != ActiveToggable.Id)
            ChangeCurrentToggable(togglable);
        else
            HandleActiveToggable();
    }

    private void ChangeCurrentToggable(IToggable togglable)
    {
        // The previous item is switched off before the new one is switched on, so two items are
        // never on at once.
        if (ActiveToggable != null)
        {
            ActiveToggable.IsOn = false;
            ActiveToggable.ToggleOff();
        }
        togglable.IsOn = true;
        togglable.ToggleOn();
        activeToggable = togglable;
    }

    private void HandleActiveToggable()
    {
        if (!withNullSelection)
            return;

        ActiveToggable.IsOn = false;
        ActiveToggable.ToggleOff();
        activeToggable = null;
    }

    private void HandleInitializationProperties()
    {
        if (!withNullSelection)
        {
            DeactivateAllToggables();
            // When null selection is allowed, initialization leaves every item in its current
            // state.
            ChangeCurrentToggable(toggables[0]);
        }
    }

    public virtual void SetPage(int page)
    {
        DeactivateAllToggables();
        ChangeCurrentToggable(toggables[page]);
    }

    public void DeactivateAllToggables()
    {
        for (int i = 0; i < toggables.Length; i++)
        {
            toggables[i].IsOn = false;
            toggables[i].ToggleOff();
        }
    }

    private void SetEventListener()
    {
        // Subscribing twice would handle every toggle twice, so StartListener and FinalizeGroup
        // must be called in pairs.
        for (int i = 0; i < toggables.Length; i++)
            toggables[i].OnToggle += HandleToggle;
    }

    private void RemoveEventListener()
    {
        for (int i = 0; i < toggables.Length; i++)
            toggables[i].OnToggle -= HandleToggle;
    }
}
