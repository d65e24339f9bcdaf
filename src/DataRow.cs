using System.Collections.Generic;

/// <summary>
/// One stored record as column name to boxed value, e.g. (int)row["id"].
/// </summary>
public class DataRow : Dictionary<string, object>
{
}
