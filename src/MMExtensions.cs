/// <summary>
/// Copies source[start] up to but not including source[end] into a new array; a negative end counts
/// back from the end, so Slice(a, 1, -1) on five items returns indices 1 to 3.
/// </summary>
public static class MMExtensions
{
    public static T[] Slice<T>(this T[] source, int start, int end)
    {
        // Handles negative ends.
        if(end < 0)
        {
            end = source.Length + end;
        }
        int len = end - start;

        // Return new array.
        T[] res = new T[len];
        for(int i = 0; i < len; i++)
        {
            res[i] = source[i + start];
        }
        return res;
    }
}
