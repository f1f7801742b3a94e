// The start program: builds the scenes, loads main, then runs one command a line from standard input.
Commands.Boot();
while (Commands.Run(System.Console.ReadLine() ?? "quit", System.Console.Out))
{
}
