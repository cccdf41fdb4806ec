using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Tools.DiffMatchPatch;

/// <summary>Kind of a diff piece.</summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public enum Operation
{
	DELETE,
	INSERT,
	EQUAL,
}

/// <summary>One piece of a text diff: text that was deleted, inserted or left as is.</summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class Diff
{
	public Operation operation;
	public string text;
}

/// <summary>A patch: the diffs that turn the text at start1 (length1 chars) into the text at start2 (length2 chars).</summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class Patch
{
	public List<Diff> diffs = new List<Diff>();
	public int start1;
	public int start2;
	public int length1;
	public int length2;
}
