// The start: does Unity's part, building the scene and running its frames from typed input.
Scene.Build();
Scene.Play(System.Console.In, System.Console.Out);
