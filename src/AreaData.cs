/*
 * A singleton holder for the raw area list, kept as untyped objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class AreaData : LoadDataBase<AreaData>
{
    public List<object> allAreaData;
}
