using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Welbelio.ExpressionParser;

/// <summary>
/// Evaluates expressions such as <c>qspace(this)->service('api')->metric.cpu()->avg() &gt; 0.8 &amp;&amp; x() != 0</c>:
/// calls of registered functions (names may hold dots), chained with "->" (each call gets the
/// previous result as carry), numbers, quoted strings ('..' or ".."), bare words (taken as
/// text), parentheses, arithmetic (+ - * / %), comparisons (== != &gt; &gt;= &lt; &lt;=), logic
/// (&amp;&amp; || ! and the words and, or, not). Comparisons and logic give "1" or "0". Parsed
/// expressions are kept, so an expression evaluated again is not parsed again.
/// </summary>
public class Evaluator
{
	private readonly ConcurrentDictionary<string, FunctionRoutine> functions = new(StringComparer.OrdinalIgnoreCase);
	private readonly ConcurrentDictionary<string, Node> parsed = new(StringComparer.Ordinal);

	public void RegisterFunction(string name, FunctionRoutine routine)
	{
		functions[name] = routine;
	}

	public void RegisterFunction(string name, string alias, FunctionRoutine routine)
	{
		functions[name] = routine;
		functions[alias] = routine;
	}

	/// <summary>
	/// Evaluates <paramref name="expression"/>. With <paramref name="throwOnError"/> an error (bad
	/// syntax, unknown function, a function throwing) is thrown; without it the result is an
	/// empty (false) token.
	/// </summary>
	public ExpressionToken Evaluate(EvaluationContext context, string expression, bool throwOnError = false)
	{
		try
		{
			var node = parsed.GetOrAdd(expression ?? string.Empty, e => new Parser(e).ParseAll());
			return node.Eval(this, context ?? new EvaluationContext());
		}
		catch when (!throwOnError)
		{
			return new ExpressionToken(string.Empty);
		}
	}

	internal FunctionRoutine GetFunction(string name)
		=> functions.TryGetValue(name, out var f) ? f : throw new ExpressionException($"Unknown function '{name}'");

	// ---------------------------------------------------------------- syntax tree

	internal abstract class Node
	{
		public abstract ExpressionToken Eval(Evaluator ev, EvaluationContext ctx);
	}

	private sealed class Literal : Node
	{
		private readonly ExpressionToken token;
		public Literal(string text, object? tag) { token = new ExpressionToken(text) { Tag = tag }; }
		public override ExpressionToken Eval(Evaluator ev, EvaluationContext ctx) => token;
	}

	private sealed class Call : Node
	{
		public readonly string Name;
		public readonly List<Node> Args;
		public Node? Carry;
		public Call(string name, List<Node> args) { Name = name; Args = args; }
		public override ExpressionToken Eval(Evaluator ev, EvaluationContext ctx)
		{
			var carry = Carry?.Eval(ev, ctx);
			var parameters = new List<ExpressionToken>(Args.Count);
			foreach (var a in Args)
				parameters.Add(a.Eval(ev, ctx));
			return ev.GetFunction(Name)(ctx, parameters, carry) ?? new ExpressionToken(string.Empty);
		}
	}

	private sealed class Unary : Node
	{
		private readonly string op; private readonly Node operand;
		public Unary(string op, Node operand) { this.op = op; this.operand = operand; }
		public override ExpressionToken Eval(Evaluator ev, EvaluationContext ctx)
		{
			var v = operand.Eval(ev, ctx);
			if (op == "!")
				return Bool(!v.IsTrue());
			var n = v.GetNumberValue() ?? throw new ExpressionException($"'{v.Text}' is not a number");
			return Number(-n);
		}
	}

	private sealed class Binary : Node
	{
		private readonly string op; private readonly Node left, right;
		public Binary(string op, Node left, Node right) { this.op = op; this.left = left; this.right = right; }
		public override ExpressionToken Eval(Evaluator ev, EvaluationContext ctx)
		{
			var l = left.Eval(ev, ctx);
			if (op == "&&")
				return Bool(l.IsTrue() && right.Eval(ev, ctx).IsTrue());
			if (op == "||")
				return Bool(l.IsTrue() || right.Eval(ev, ctx).IsTrue());
			var r = right.Eval(ev, ctx);
			var ln = l.GetNumberValue();
			var rn = r.GetNumberValue();
			switch (op)
			{
				case "==": return Bool(ln.HasValue && rn.HasValue ? ln.Value == rn.Value : string.Equals(l.Text, r.Text, StringComparison.Ordinal));
				case "!=": return Bool(ln.HasValue && rn.HasValue ? ln.Value != rn.Value : !string.Equals(l.Text, r.Text, StringComparison.Ordinal));
			}
			if (op == "+" && !(ln.HasValue && rn.HasValue))
				return new ExpressionToken(l.Text + r.Text);
			if (!ln.HasValue || !rn.HasValue)
			{
				if (op is ">" or ">=" or "<" or "<=")
				{
					var c = string.CompareOrdinal(l.Text, r.Text);
					return Bool(op switch { ">" => c > 0, ">=" => c >= 0, "<" => c < 0, _ => c <= 0 });
				}
				throw new ExpressionException($"'{(ln.HasValue ? r.Text : l.Text)}' is not a number");
			}
			double a = ln.Value, b = rn.Value;
			return op switch
			{
				">" => Bool(a > b),
				">=" => Bool(a >= b),
				"<" => Bool(a < b),
				"<=" => Bool(a <= b),
				"+" => Number(a + b),
				"-" => Number(a - b),
				"*" => Number(a * b),
				"/" => Number(a / b),
				"%" => Number(a % b),
				_ => throw new ExpressionException($"Unknown operator '{op}'"),
			};
		}
	}

	private static ExpressionToken Bool(bool b) => new(b ? Constants.True : Constants.False) { Tag = b ? 1 : 0 };
	private static ExpressionToken Number(double d) => new(d.ToString("R", CultureInfo.InvariantCulture)) { Tag = d };

	// ---------------------------------------------------------------- parser

	private sealed class Parser
	{
		private readonly string s;
		private int pos;

		public Parser(string s) { this.s = s; }

		public Node ParseAll()
		{
			var n = ParseOr();
			SkipWs();
			if (pos < s.Length)
				throw new ExpressionException($"Unexpected '{s[pos]}' at position {pos}");
			return n;
		}

		private void SkipWs() { while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++; }

		private bool Take(string token)
		{
			SkipWs();
			if (string.CompareOrdinal(s, pos, token, 0, token.Length) != 0)
				return false;
			pos += token.Length;
			return true;
		}

		private bool TakeWord(string word)
		{
			SkipWs();
			if (string.Compare(s, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
				return false;
			var end = pos + word.Length;
			if (end < s.Length && IsNameChar(s[end]))
				return false;
			pos = end;
			return true;
		}

		private static bool IsNameStart(char c) => char.IsLetter(c) || c == '_';
		private static bool IsNameChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '.';

		private Node ParseOr()
		{
			var n = ParseAnd();
			while (Take("||") || TakeWord("or"))
				n = new Binary("||", n, ParseAnd());
			return n;
		}

		private Node ParseAnd()
		{
			var n = ParseCompare();
			while (Take("&&") || TakeWord("and"))
				n = new Binary("&&", n, ParseCompare());
			return n;
		}

		private Node ParseCompare()
		{
			var n = ParseAdd();
			foreach (var op in new[] { "==", "!=", ">=", "<=", ">", "<" })
			{
				if (Take(op))
					return new Binary(op, n, ParseAdd());
			}
			return n;
		}

		private Node ParseAdd()
		{
			var n = ParseMul();
			while (true)
			{
				SkipWs();
				if (pos < s.Length && (s[pos] == '+' || (s[pos] == '-' && !(pos + 1 < s.Length && s[pos + 1] == '>'))))
				{
					var op = s[pos++].ToString();
					n = new Binary(op, n, ParseMul());
				}
				else
					return n;
			}
		}

		private Node ParseMul()
		{
			var n = ParseUnary();
			while (true)
			{
				SkipWs();
				if (pos < s.Length && (s[pos] == '*' || s[pos] == '/' || s[pos] == '%'))
				{
					var op = s[pos++].ToString();
					n = new Binary(op, n, ParseUnary());
				}
				else
					return n;
			}
		}

		private Node ParseUnary()
		{
			SkipWs();
			if (pos < s.Length && s[pos] == '!' && !(pos + 1 < s.Length && s[pos + 1] == '='))
			{
				pos++;
				return new Unary("!", ParseUnary());
			}
			if (TakeWord("not"))
				return new Unary("!", ParseUnary());
			if (pos < s.Length && s[pos] == '-' && !(pos + 1 < s.Length && s[pos + 1] == '>'))
			{
				pos++;
				return new Unary("-", ParseUnary());
			}
			return ParseChain();
		}

		private Node ParseChain()
		{
			var n = ParsePrimary();
			while (Take("->"))
			{
				SkipWs();
				var next = ParsePrimary();
				if (next is not Call call)
					throw new ExpressionException($"A function call must follow '->' (position {pos})");
				call.Carry = n;
				n = call;
			}
			return n;
		}

		private Node ParsePrimary()
		{
			SkipWs();
			if (pos >= s.Length)
				throw new ExpressionException("Unexpected end of expression");
			var c = s[pos];
			if (c == '(')
			{
				pos++;
				var n = ParseOr();
				if (!Take(")"))
					throw new ExpressionException($"')' expected at position {pos}");
				return n;
			}
			if (c == '\'' || c == '"')
				return new Literal(ReadString(c), null);
			if (char.IsDigit(c) || (c == '.' && pos + 1 < s.Length && char.IsDigit(s[pos + 1])))
			{
				var start = pos;
				while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.'))
					pos++;
				if (pos < s.Length && (s[pos] == 'e' || s[pos] == 'E'))
				{
					pos++;
					if (pos < s.Length && (s[pos] == '+' || s[pos] == '-'))
						pos++;
					while (pos < s.Length && char.IsDigit(s[pos]))
						pos++;
				}
				var text = s.Substring(start, pos - start);
				if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
					throw new ExpressionException($"Invalid number '{text}'");
				return new Literal(text, d);
			}
			if (IsNameStart(c))
			{
				var start = pos;
				while (pos < s.Length && IsNameChar(s[pos]))
					pos++;
				var name = s.Substring(start, pos - start);
				SkipWs();
				if (pos < s.Length && s[pos] == '(')
				{
					pos++;
					var args = new List<Node>();
					if (!Take(")"))
					{
						do
							args.Add(ParseOr());
						while (Take(","));
						if (!Take(")"))
							throw new ExpressionException($"')' expected at position {pos}");
					}
					return new Call(name, args);
				}
				// a bare word is its own text (e.g. qspace(this))
				return new Literal(name, null);
			}
			throw new ExpressionException($"Unexpected '{c}' at position {pos}");
		}

		private string ReadString(char quote)
		{
			pos++;
			var sb = new StringBuilder();
			while (pos < s.Length && s[pos] != quote)
			{
				if (s[pos] == '\\' && pos + 1 < s.Length)
					pos++;
				sb.Append(s[pos++]);
			}
			if (pos >= s.Length)
				throw new ExpressionException("Unterminated string");
			pos++;
			return sb.ToString();
		}
	}
}
