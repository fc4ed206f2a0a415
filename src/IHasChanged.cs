using UnityEngine.EventSystems;

/// <summary>
/// Told by a Slot, up its parents, that the slot's content changed.
/// </summary>
public interface IHasChanged : IEventSystemHandler
{
    void HasChanged();
}
