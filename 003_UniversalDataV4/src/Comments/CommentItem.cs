/*
 * Holds one keyed, levelled and timestamped comment and renders it as a single log-style line.
 */
using System;

namespace UniversalDataV4.Comments
{
  /// <summary>
  /// One comment of a value.
  /// </summary>
  public class CommentItem
  {
    public string Key { get; set; }

    public string Value { get; set; }

    public byte Level { get; set; }

    public DateTime DateTime { get; set; }

    public override string ToString()
    {
      // Uses the same lettered time pattern as DataConvert, down to milliseconds, followed by the
      // level in brackets.
      return DateTime.ToString("yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff") + " [" + Level + "] " + Key + ": " + Value;
    }
  }
}
