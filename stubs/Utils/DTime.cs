// Replacement for the maker's Utils library (not available): DTime, date helpers, in the global namespace
// (the code uses it with no using directive).
using System;

public class DTime
{
    public static string ToMMddyyyy(DateTime? date, string separator) =>
        date == null ? "" : string.Format("{0:MM}{1}{0:dd}{1}{0:yyyy}", date.Value, separator);

    public static string ToMMddyy(DateTime? date, string separator) =>
        date == null ? "" : string.Format("{0:MM}{1}{0:dd}{1}{0:yy}", date.Value, separator);
}
