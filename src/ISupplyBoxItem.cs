/// <summary>
/// Supply box item that is set up from its info and then executed.
/// </summary>
public interface ISupplyBoxItem
{
    void Initialize(SupplyBoxItemInfo itemInfo);
    void ExecuteItem();
}
