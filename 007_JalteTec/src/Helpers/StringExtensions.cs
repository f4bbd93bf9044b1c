using System.Text;

namespace JalteTec.Helpers;

/// <summary>
/// net48 has no string.Replace with a StringComparison; this one replaces every match in order.
/// </summary>
public static class StringExtensions
{
    public static string Replace(this string value, string oldValue, string? newValue, StringComparison comparisonType)
    {
        var result = new StringBuilder();
        var start = 0;
        int index;
        while ((index = value.IndexOf(oldValue, start, comparisonType)) >= 0)
        {
            result.Append(value, start, index - start).Append(newValue);
            start = index + oldValue.Length;
        }

        return result.Append(value, start, value.Length - start).ToString();
    }
}
