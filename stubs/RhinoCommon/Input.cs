// Stand-in for RhinoCommon (Rhino, a CAD system) command-line input: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;

namespace Rhino.Input
{
  public enum GetResult { Cancel, Nothing, Option }
}

namespace Rhino.Input.Custom
{
  public class OptionToggle
  {
    public OptionToggle(bool initialValue, string offValue, string onValue) { CurrentValue = initialValue; Off = offValue; On = onValue; }
    public bool CurrentValue { get; set; }
    internal readonly string Off, On;
  }

  public class CommandLineOption
  {
    internal CommandLineOption(int index) { Index = index; }
    public int Index { get; }
  }

  // Headless there is no command line: answers come from the words after the command name in
  // RhinoApp.RunScript ("Name", "Name=Value", "Enter"); no word left means Cancel.
  public class GetOption
  {
    readonly List<(string name, OptionToggle toggle)> options = new List<(string, OptionToggle)>();
    CommandLineOption picked;
    bool acceptNothing;
    string prompt;
    public void SetCommandPrompt(string prompt) => this.prompt = prompt;
    public void AcceptNothing(bool enable) => acceptNothing = enable;
    public void ClearCommandOptions() => options.Clear();
    public int AddOptionToggle(string englishName, ref OptionToggle toggleValue) { options.Add((englishName, toggleValue)); return options.Count; }
    public CommandLineOption Option() => picked;

    public GetResult Get()
    {
      picked = null;
      string word = RhinoApp.NextInput();
      RhinoApp.WriteLine(prompt + ": " + word);
      if (word == null) return GetResult.Cancel;
      if (word.Equals("Enter", StringComparison.OrdinalIgnoreCase)) return acceptNothing ? GetResult.Nothing : GetResult.Cancel;
      int eq = word.IndexOf('=');
      string name = eq < 0 ? word : word.Substring(0, eq), value = eq < 0 ? null : word.Substring(eq + 1);
      int i = options.FindIndex(o => o.name.Equals(name, StringComparison.OrdinalIgnoreCase));
      if (i < 0) return GetResult.Cancel;
      var t = options[i].toggle;
      if (value == null) t.CurrentValue = !t.CurrentValue;
      else if (value.Equals(t.On, StringComparison.OrdinalIgnoreCase) || value.Equals(t.Off, StringComparison.OrdinalIgnoreCase)) t.CurrentValue = value.Equals(t.On, StringComparison.OrdinalIgnoreCase);
      else return GetResult.Cancel;
      picked = new CommandLineOption(i + 1);
      return GetResult.Option;
    }
  }
}
