/*
 * One named string value. Equality and hashing use only the name, so PlayerPrefStoreComparer
 * treats two items with the same name as duplicates whatever their values.
 */
using System;

[Serializable]
public class PlayerPrefStoreItem
{
    public string name;
    public string value;

    public PlayerPrefStoreItem(string name, string value)
    {
        this.name = name;
        this.value = value;
    }

    public PlayerPrefStoreItem() {}

    public bool Equals(PlayerPrefStoreItem obj)
    {
        return this.name.Equals(obj.name);
    }

    public override int GetHashCode()
    {
        int hash = 1;
        // The hash is 31 plus the name's hash, which matches the name-only equality.
        hash = 31 * hash + name.GetHashCode();
        return hash;
    }

    public override string ToString()
    {
        return "PlayerPrefStoreItem value: " + value;
    }
}

public class PlayerPrefStoreComparer : System.Collections.Generic.IEqualityComparer<PlayerPrefStoreItem>
{

    public bool Equals(PlayerPrefStoreItem x, PlayerPrefStoreItem y)
    {
        return x.Equals(y);
    }

    public int GetHashCode(PlayerPrefStoreItem obj)
    {
        return obj.GetHashCode();
    }

}
