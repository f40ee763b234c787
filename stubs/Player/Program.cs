// Stand-in for the Unity player: does the host's part of starting and running the game (see README).
Console.WriteLine("Player: nothing to start yet");
