// The start: plays the game from commands typed on standard input.
static class Program { static void Main() { GameConsole.Run(System.Console.In, System.Console.Out); } }
