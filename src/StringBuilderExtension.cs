using System.Text;


/// <summary>
/// Clear empties a StringBuilder and returns it for chaining. Digits appends a non-negative int
/// below 100000000 one decimal character at a time, without separators and without going through
/// ToString. Larger and negative numbers fall back to ToString.
/// </summary>
public static class StringBuilderExtension
{
    public static StringBuilder Clear(this StringBuilder sb)
    {
        // The builder is padded with spaces back to its old length and then truncated again, so it
        // ends empty with capacity for at least the old length.
        int length = sb.Length;
        sb.Length = 0;
        for( int i = 0; i < length; i++ )
        {
            sb.Append(" ");
        }
        sb.Length = 0;
        return sb;
    }

    /// <summary>
    /// StringBuilder에 number의 모든 자리수 출력
    /// System.String.Format("{0:n0}")를 사용했더니
    /// Unmanaged to Managed 변환 과정에서 상당히 큰 GC Alloc 발생했기에 구현
    /// </summary>
    public static void Digits(this StringBuilder builder, int number)
    {
        //StringBuilder.Append((int))는 불필요한 Null 참조 체크와 인덱스 범위밖 체크를 가지고 있어 약간 더 느림.
        if(number >= 100000000)
        {
            // Numbers of nine or more digits, and negatives, take the allocating ToString path.
            builder.Append(number.ToString());
            return;
        }
        if(number < 0)
        {
            builder.Append(number.ToString());
            return;
        }
        // Each block below adds one digit, from the most significant down, and only once number
        // reaches that place, so there are no leading zeros. For 4205 the blocks for 8 to 5 digits
        // are skipped, then 4205%10000/1000=4, %1000/100=2, %100/10=0 and %10=5 give "4205". Zero
        // reaches only the last block and gives "0".
        int offset;
        int digit;

        //8
        if(number >= 10000000)
        {
            offset = number % 100000000;
            digit = offset / 10000000;
            builder.Append((char)(digit + '0'));
        }
        //7
        if(number >= 1000000)
        {
            offset = number % 10000000;
            digit = offset / 1000000;
            builder.Append((char)(digit + '0'));
        }
        //6
        if(number >= 100000)
        {
            offset = number % 1000000;
            digit = offset / 100000;
            builder.Append((char)(digit + '0'));
        }
        //5
        if(number >= 10000)
        {
            offset = number % 100000;
            digit = offset / 10000;
            builder.Append((char)(digit + '0'));
        }
        //4
        if(number >= 1000)
        {
            offset = number % 10000;
            digit = offset / 1000;
            builder.Append((char)(digit + '0'));
        }
        //3
        if(number >= 100)
        {
            offset = number % 1000;
            digit = offset / 100;
            builder.Append((char)(digit + '0'));
        }
        //2
        if(number >= 10)
        {
            offset = number % 100;
            digit = offset / 10;
            builder.Append((char)(digit + '0'));
        }
        //1
        if(number >= 0)
        {
            offset = number % 10;
            digit = offset;
            builder.Append((char)(digit + '0'));
        }
    }
}
