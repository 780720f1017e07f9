using System.Collections;

public class ReverseComparer : IComparer
{
    // Call CaseInsensitiveComparer.Compare with the parameters reversed.
    public int Compare(object x, object y)
    {
        // Swapping arguments yields descending, case-insensitive order.
        return (new CaseInsensitiveComparer()).Compare(y, x);
    }
}
