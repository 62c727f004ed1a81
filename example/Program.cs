// The start: `dotnet run --project example` boots the game as Unity would and runs its intro.
public static class Program
{
    public static int Main(string[] args)
    {
        Boot.Start();
        Boot.Run(maxFrames: args.Length > 0 && int.TryParse(args[0], out var n) ? n : 600);
        return 0;
    }
}
