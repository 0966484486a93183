/*
 * Pairs a regular expression with a string callback; both constructors reject null arguments, and
 * since the setters are private the pair is fixed once built.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class PatternHandler
{
  private Regex pattern;
  private Action<string> callback;

  public PatternHandler(Regex toMatch, Action<string> callback)
  {
    if (toMatch == null)
      throw new ArgumentNullException("toMatch");
    if (callback == null)
      throw new ArgumentNullException("callback");
    this.SetPattern(toMatch);
    this.SetCallback(callback);
  }

  public PatternHandler(string toMatch, Action<string> callback)
  {
    if (toMatch == null)
      throw new ArgumentNullException("toMatch");
    if (callback == null)
      throw new ArgumentNullException("callback");
    // The plain-text overload escapes regex metacharacters so the string matches literally; e.g.
    // "a.b" matches "a.b" but not "axb".
    this.SetPattern(new Regex(Regex.Escape(toMatch)));
    this.SetCallback(callback);
  }

  public Regex GetPattern()
  {
    return this.pattern;
  }

  private void SetPattern(Regex value)
  {
    this.pattern = value;
  }

  public Action<string> GetCallback()
  {
    return this.callback;
  }

  private void SetCallback(Action<string> value)
  {
    this.callback = value;
  }
}
