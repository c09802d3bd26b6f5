using System;
using UnityEngine;

// Starts in the main menu and runs one typed command a line until the input ends or the game quits.
Host host = new Host();
Console.WriteLine(host.View());
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(host.Run(line));
}
