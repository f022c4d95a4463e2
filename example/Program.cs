// The engine's stand-in host: where the engine would load the game's scenes and feed the player's taps to
// the widgets, this console program loads the scenes (Scenes.cs) and reads commands, one a line, from
// standard input or from the file given as its argument; after each it runs one frame and prints the
// screen (Host.cs). `help` lists the commands.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		Scenes.Register();
		if (!Host.LoadScene("LoadingScreen"))
		{
			Console.WriteLine("the Game scene did not load");
		}
		Host.Run(input, Console.Out);
		return 0;
	}
}
