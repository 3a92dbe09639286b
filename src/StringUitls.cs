/*
 * Fills the numbered placeholders {0}, {1}, … in a string, in place through the ref argument, with
 * the given values by index.
 */
using System;

public class StringUitls
{
    // arab suport
    public static void ReplacePlaceHolders(ref string originalText, params string[] elements)
    {
        if (string.IsNullOrEmpty(originalText)   || elements == null || elements.Length == 0 )
        {
            return;
        }
        for (var i = 0; i < elements.Length; ++i)
        {
            var placeHolderStr = "{" + i + "}";
            var placeHolderIndex = originalText.IndexOf(placeHolderStr);
            // Stops at the first missing index, so for "{0} {2}" only {0} is filled and later
            // values are ignored.
            if (placeHolderIndex == -1)
            {
                break;
            }
            // Every copy takes the value.
            originalText = originalText.Replace(placeHolderStr, elements[i]);
        }
    }
}
