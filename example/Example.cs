/*
 * Holds a private list of integer ids and reports its count or whether any exist.
 */
using System.Collections.Generic;

namespace Example;

public class Orders
{
    private readonly List<int> _ids = new();

    public bool HasOrders() => _ids.Count > 0;

    public int Сумма()
    {
#pragma warning disable CS0168
        int unused;
        return _ids.Count;
    }
}
