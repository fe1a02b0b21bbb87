/*
 * Reads commands from standard input until the input ends or Application.Quit runs.
 */
using System;
using UnityEngine;

Host.Start();
string line;
while (!Engine.Quitting && (line = Console.ReadLine()) != null)
    Host.Run(line);
