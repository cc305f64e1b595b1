using System;
using System.Reflection;

namespace REMCommon
{
  /// <summary>
  /// Orders two objects by their comparable members, properties first and then fields, stopping at
  /// the first difference.
  /// </summary>
  public static class ObjectHelper<T>
  {
    public static int Compare(T x, T y)
    {
      var type = typeof(T);
      // Non-public members are included, so private state affects the order.
      PropertyInfo[] pinfo = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
      FieldInfo[] finfo = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

      int ret = 0;

      // Until CompareTo returns a non-zero 
      // number, keep comparing property values.
      foreach (PropertyInfo prop in pinfo)
      {
        IComparable xComparable = prop.GetValue(x, null) as IComparable;
        // Null or non-IComparable values on x are skipped, so they never affect the result.
        if (xComparable == null) { continue; }

        object yValue = prop.GetValue(y, null);
        ret = xComparable.CompareTo(yValue);

        // if the values don't match, 
        // we don't need to keep checking.
        if (ret != 0)
          return ret;
      }

      // Fields include the backing fields of auto-properties, so those values are compared a
      // second time.
      foreach (FieldInfo field in finfo)
      {
        IComparable xComparable = field.GetValue(x) as IComparable;
        if (xComparable == null) { continue; }

        object yValue = field.GetValue(y);
        ret = xComparable.CompareTo(yValue);

        // if the values don't match, 
        // we don't need to keep checking.
        if (ret != 0)
          return ret;
      }
      // Zero means every compared member was equal or skipped.
      return ret; // ret = 0
    }
  }
}
