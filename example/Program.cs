// The start: `dotnet run --project example` boots the game as Unity would and runs its intro until it waits for
// the player. With `--agree` the host also plays the player's part: it agrees to each consent pop-up shown.
using System.Linq;

public static class Program
{
    public static int Main(string[] args)
    {
        Boot.Start();
        bool agree = args.Contains("--agree");
        for (int frames = 0; frames < 900; frames += 30)
        {
            Boot.Run(maxFrames: 30);
            if (agree) Boot.TapShownPopup();
        }
        return 0;
    }
}
