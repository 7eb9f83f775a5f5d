// Replacement for the maker's DBMapper library (not available): KeyItem, a keyed item for lists and combo boxes.
namespace DBMapper.Mappers
{
    public class KeyItem
    {
        public KeyItem(int key, string name, object value)
        {
            Key = key;
            Name = name;
            Value = value;
        }

        public int Key { get; }
        public string Name { get; }
        public object Value { get; }

        public override string ToString() => Name;
    }
}
