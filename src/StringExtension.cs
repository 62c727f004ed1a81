using UnityEngine;

/// <summary>
/// Contains is true when any array entry is a substring of s and false for an empty array.
/// ToVector3 parses "(1,2,3)" or "1,2,3" into a Vector3, using float.Parse with the current
/// culture, so fewer than three parts throws.
/// </summary>
public static class StringExtension
{
    public static bool Contains(this string s, string[] array)//컨테크 메서드 불러다 쓰면 되려 더 느림.
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (s.Contains(array[i]))
            {
                return true;
            }
        }

        return false;
    }

    public static Vector3 ToVector3(this string s)
    {
        if (s.StartsWith("(") && s.EndsWith(")"))
        {
            s = s.Substring(1, s.Length - 2);
        }

        string[] sArray = s.Split(',');
        Vector3 result = new Vector3(
            float.Parse(sArray[0]),
            float.Parse(sArray[1]),
            float.Parse(sArray[2]));

        return result;
    }
}
