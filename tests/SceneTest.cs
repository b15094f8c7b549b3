using System;
using System.IO;
using System.Linq;
using pumpkin.display;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test builds example/'s scene anew and runs the start's commands on it.
public abstract class SceneTest
{
    // Fields
    private StringWriter output = new StringWriter();

    // Methods
    protected SceneTest()
    {
        Console.SetOut(this.output);
        Program.Build();
    }

    /// Runs the commands and gives all printed since the last call, trimmed.
    protected string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
        string printed = this.output.ToString().Trim();
        this.output.GetStringBuilder().Clear();
        return printed;
    }

    protected static T Clip<T>(string name) where T : DisplayObject
    {
        return (T)Program.Roots().SelectMany(r => Program.Descendants(r.root)).First(c => c.name == name);
    }

    protected static MovieClip Clip(string name)
    {
        return Clip<MovieClip>(name);
    }
}
