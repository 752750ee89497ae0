/// <summary>
/// Holds a collected item's name, which ItemsManager.HasItem compares by exact string.
/// </summary>
public class Item
{
    public string name;
    public Item(string _name)
    {
        name = _name;
    }
}
