// The engine's part: creates the game component, sends it Start, waits for Enter or the end of
// input, then sends OnApplicationQuit. The game's files live in the working directory.
using System;
using System.Reflection;

Type Game = Assembly.Load("Game").GetType("CGame");
object Component = Activator.CreateInstance(Game, true);
BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
Game.GetMethod("Start", Flags).Invoke(Component, null);
Console.WriteLine("Press Enter to quit.");
Console.ReadLine();
Game.GetMethod("OnApplicationQuit", Flags).Invoke(Component, null);
