using System.Collections.Generic;

namespace UniversalDataV4.Comments
{
  /// <summary>
  /// The comments of one value. Adding raises Change; the store clears it once the comments are
  /// written.
  /// </summary>
  public class CommentsMain
  {
    protected List<CommentItem> comments = new List<CommentItem>();

    public bool Change { get; set; }

    public bool IsComments
    {
      get { return comments.Count > 0; }
    }

    public IEnumerable<CommentItem> Comments
    {
      get { return comments; }
    }

    public void Add(CommentItem comment)
    {
      comments.Add(comment);
      Change = true;
    }

    /// <summary>
    /// Adds copies of all comments to the target, so the two share no comment.
    /// </summary>
    public void CopyTo(CommentsMain target)
    {
      foreach (CommentItem comment in comments)
      {
        target.Add(new CommentItem() { Key = comment.Key, Value = comment.Value, Level = comment.Level, DateTime = comment.DateTime });
      }
    }
  }
}
