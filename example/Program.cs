// The start: builds the arena and plays it from standard input, a line at a time (see README.md).
// "android" as an argument runs it as on Android.
using System;
using System.Linq;
using UnityEngine;

Arena.Start(args.Contains("android"));
int number = 0;
string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
{
    number++;
    line = line.Trim();
    if (line.Length == 0 || line.StartsWith("#")) continue;
    if (Host.Play(line)) Console.WriteLine(Host.Status());
    else Console.Error.WriteLine($"line {number}: can't read \"{line}\"");
}
