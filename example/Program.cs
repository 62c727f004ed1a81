// The start: `dotnet run --project example` boots the game as Unity would and runs its intro until it waits for
// the player. With `--agree` the host also plays the player's part: it agrees to each consent pop-up shown. With
// `--play` it agrees, then taps the main menu's title and presses Play, and runs until the first level has started.
using System.Linq;
using Welravia;

public static class Program
{
    public static int Main(string[] args)
    {
        Boot.Start();
        bool play = args.Contains("--play"), agree = play || args.Contains("--agree");
        for (int frames = 0; frames < 900; frames += 30)
        {
            Boot.Run(maxFrames: 30);
            if (agree) Boot.TapShownPopup();
            if (play && Boot.TapMainMenu()) break;
        }
        if (play) Boot.Run(() => MMTools.GameManager.GameStatus == GameStatus.Normal, 900);
        return 0;
    }
}
