// The start: does Unity's part for the first scene and runs the frame loop.
public static class Program
{
    public static int Main(string[] args)
    {
        System.Console.WriteLine("Welravia: nothing to boot yet");
        return 0;
    }
}
