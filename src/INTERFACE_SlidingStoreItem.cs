/// <summary>
/// Store item that can be selected, deselected, initialized and given an id.
/// </summary>
public interface INTERFACE_SlidingStoreItem
{
    void Select();
    void Deselect();
    void Initialize();
    void SetID(int id);
}
