// The game's start: each line of standard input is one frame, after which the state is printed.
using System;

Arena.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    Arena.Frame(line);
    Console.WriteLine(Arena.State());
}
