// The start: loads "Menu" and runs one command a line from standard input, and a frame after each,
// until quit, the end of the input or Application.Quit. See Commands for the commands.
using System;
using UnityEngine;

Scenes.Register();
Engine.Start("Menu");
string line;
while ((line = Console.ReadLine()) != null && Commands.Run(line))
{
}
