// The start: builds the scene, then reads one command a line from standard input (see README.md).
using System;

Game game = new Game();
Console.Write(game.Begin());
string line;
while (!game.Quit && (line = Console.ReadLine()) != null)
{
    Console.Write(game.Run(line));
}
