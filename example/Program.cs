// Starts the game at Promo, then reads its input: a button press or a wait on each line (README).
using System;

Game.Start(args.Length > 0 ? args[0] : null);
for (var line = Console.ReadLine(); line != null && Game.Command(line); line = Console.ReadLine())
{
}
