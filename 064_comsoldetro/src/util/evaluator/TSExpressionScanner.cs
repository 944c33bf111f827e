/*
 * Splits expression text for the custom evaluator into tokens using a per-character state machine.
 * handleSpecialCharacters removes escaping backslashes. SplitParameters breaks an argument list on
 * commas that are not nested in parentheses. TokenizeExpression walks the characters through the
 * states declared at the end of the class and emits three kinds of token: plain text, single- or
 * double-bracketed attribute names, and whole $name(...) function calls. Malformed input raises
 * TSEvaluationException, and most of its positions add the caller's offset. Both splitters keep a
 * one-character escape flag, and the only shared state is the static strings filled in by the
 * static constructor.
 */
using System;
using IKVM.Attributes;
using ikvm.runtime;

namespace com.soldetro.util.evaluator
{
	using ObjectLinkedList = com.soldetro.common.ObjectLinkedList;
	
	// This is the utility class for splitting expressions into lexical tokens for the custom expression evaluator.
	// <p>
	// Tokens are plain text, attribute names in brackets such as <tt>&lt;name&gt;</tt> or
	// <tt>&lt;&lt;name&gt;&gt;</tt>, and functions such as <tt>$name(arguments)</tt>. A backslash
	// escapes the character that follows it.
    public class TSExpressionScanner : java.lang.Object
	{
        /// <summary>
        /// Filled in by the static constructor. AttributeExpression.toString wraps an attribute
        /// name in the single-bracket pair to rebuild its source text, so label becomes
        /// &lt;label&gt;.
        /// </summary>
        internal static System.String OpenBracketString;
        internal static System.String CloseBracketString;
		internal static System.String DoubleOpenBracketString;
		internal static System.String DoubleCloseBracketString;

		internal static System.String CloseParenString;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSExpressionScanner()
		{
		}
		
		static TSExpressionScanner()
		{
			TSExpressionScanner.CloseParenString = java.lang.Character.toString(')');
			TSExpressionScanner.OpenBracketString = java.lang.Character.toString('<');
			TSExpressionScanner.CloseBracketString = java.lang.Character.toString('>');
			TSExpressionScanner.DoubleOpenBracketString = new System.String(new char[] { '<', '<' });
			TSExpressionScanner.DoubleCloseBracketString = new System.String(new char[] { '>', '>' });
		}
		
		// Removes the backslashes that escape special characters.
		// @param str String to parse.
		// @return String with all of the cleaned characters.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static System.String handleSpecialCharacters(System.String str)
		{
			// Looks for the first backslash. If there is none, the input string itself is returned
			// unchanged.
			int index = java.lang.String.instancehelper_indexOf(str, 92);

			if (index == - 1)
			{
				return str;
			}

			System.String result = str;

			while (index != - 1)
			{
				System.String head = java.lang.String.instancehelper_substring(result, 0, index);

				System.String tail = java.lang.String.instancehelper_substring(result, index + 1);

                result = head + tail;

				// The search resumes one past the removed backslash, which skips the character it
				// escaped, so a doubled backslash keeps one: a\\b becomes a\b.
				index = java.lang.String.instancehelper_indexOf(result, 92, index + 1);
			}

			return result;
		}
		
		// Splits a parameter list on the separators that are not nested in parentheses.
		// @param str Parameter list to parse.
		// @return List of parameters.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static java.util.List SplitParameters(System.String str)
		{
			ObjectLinkedList parameters = new ObjectLinkedList();
			
			int length = java.lang.String.instancehelper_length(str);

			// An empty input gives an empty list rather than a list holding one empty parameter.
			if (length > 0)
			{
				int escaped = 0;

				int start = 0;

				int depth = 0;

				int index = 0;

				while (index < length)
				{
					int ch = java.lang.String.instancehelper_charAt(str, index);

					// A character right after an escaping backslash counts neither as a separator
					// nor as a parenthesis.
					if (escaped == 0)
					{
						// Only commas at depth zero split, so f(a,b),c gives f(a,b) and c.
						if (ch == 44 && depth == 0)
						{
							System.String parameter = java.lang.String.instancehelper_substring(str, start, index);

							parameters.add(parameter);
							start = index + 1;
						}
						else if (ch == 40)
						{
							depth++;
						}
						else if (ch == 41)
						{
							depth += -1;
						}
					}

					// Only a backslash that is not itself escaped sets the flag, so the flag
					// covers exactly one following character.
					escaped = ch != 92 || escaped != 0 ? 0 : 1;

					index++;
				}

				// start never exceeds length here, so the last piece is always added, and a
				// trailing comma yields a final empty parameter: a,b, gives a, b and an empty
				// string.
				if (start <= index)
				{
					System.String last = java.lang.String.instancehelper_substring(str, start);
					parameters.add(last);
				}
			}

			return parameters;
		}
		
		// Splits an expression into tokens of text, attribute names and functions.
		// @param str Expression to parse into a list of tokens.
		// @param offset The location of the expression, used in error messages.
		// @return List of tokens.
		// @throws TSEvaluationException General error while parsing.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new System.String[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		internal static java.util.List TokenizeExpression(System.String str, int offset)
		{
			// Trace of x<a>$f(1): x starts text; the first < flushes x and opens a tag; > emits
			// <a>; $ opens a function; ( enters arguments at depth 1; ) drops depth to 0 and emits
			// $f(1).
			int state = StateDefault;
			int escaped = 0;
			int start = 0;
			int depth = 0;
			ObjectLinkedList tokens = new ObjectLinkedList();
			int index = 0;

			while (index < java.lang.String.instancehelper_length(str))
			{
				int ch = java.lang.String.instancehelper_charAt(str, index);

				if (escaped == 0)
				{
					switch (ch)
					{
						// A $ starts a function from default or text. Inside function arguments it
						// stays part of the token. In any bracket state, or right after another $,
						// it is an error.
						case FUNCTION_DELIMITER:
							if (state == StateDefault)
							{
								state = StateFunctionOpen;
								start = index;
							}
							else if (state == StateText)
							{
								tokens.add(java.lang.String.instancehelper_substring(str, start, index));
								state = StateFunctionOpen;
								start = index;
							}
							else if (state != StateFunctionArguments)
							{
								throw new TSEvaluationException("\"$\" character is illegal at location " + (offset + index));
							}
							break;

						// The first ( after $ opens the arguments. Nested ones raise depth, so
						// only the matching ) ends the token. Inside a single open bracket it
						// simply becomes part of the attribute name.
						case OPEN_PARANTHESIS:
							if (state == StateFunctionOpen)
							{
								state = StateFunctionArguments;
								depth = 1;
							}
							else if (state == StateFunctionArguments)
							{
								depth++;
							}
							else if (state != StateOpenTag)
							{
								throw new TSEvaluationException("\"(\" character is illegal at location " + (offset + index));
							}
							break;

						// A ) outside function arguments raises no error and stays in whatever
						// token it falls in.
						case CLOSED_PARANTHESIS:
							if (state == StateFunctionArguments)
							{
								depth += -1;
								if (depth == 0)
								{
									tokens.add(java.lang.String.instancehelper_substring(str, start, index + 1));
									state = StateDefault;
								}
							}
							break;

						case OPEN_BRACKET:
							if (state == StateDefault)
							{
								state = StateOpenTag;
								start = index;
							}
							else if (state == StateText)
							{
								tokens.add(java.lang.String.instancehelper_substring(str, start, index));
								state = StateOpenTag;
								start = index;
							}
							else if (state == StateOpenTag)
							{
								// A second < turns a single bracket into a double one. A third <
								// is rejected by the branch below.
								state = StateTagName;
							}
							else if (state != StateFunctionArguments)
							{
								throw new TSEvaluationException("\"<\" character is illegal at location " + (offset + index));
							}
							break;

						case CLOSED_BRACKET:
							if (state == StateOpenTag)
							{
								System.String token = java.lang.String.instancehelper_substring(str, start, index + 1);
								// A single-bracket token must be longer than its two brackets, so
								// <> is rejected.
								if (java.lang.String.instancehelper_length(token) > 2)
								{
									tokens.add(token);
								}
								else
								{
									throw new TSEvaluationException("Empty attribute name not allowed at location " + start);
								}
								state = StateDefault;
							}
							else if (state == StateTagName)
							{
								// The first > of a double-bracket close only advances the state.
								// The second one ends the token, which must be longer than four
								// characters, so <<>> fails.
								state = StateAttributeName;
							}
							else if (state == StateAttributeName)
							{
								System.String token = java.lang.String.instancehelper_substring(str, start, index + 1);
								if (java.lang.String.instancehelper_length(token) > 4)
								{
									tokens.add(token);
								}
								else
								{
									throw new TSEvaluationException("Empty attribute name not allowed at location " + start);
								}
								state = StateDefault;
							}
							else if (state != StateFunctionArguments)
							{
								throw new TSEvaluationException("\">\" character is illegal at location " + (offset + index));
							}
							break;

						default:
							// Other characters open a text token only from default state. In every
							// other state they extend the token already started.
							if (state == StateDefault)
							{
								start = index;
								state = StateText;
							}
							break;
					}
				}

				// Same flag rule as in SplitParameters. The backslash itself has already gone
				// through the switch, so an escape met in default state starts a text token.
				escaped = ch != EscapeCharacter || escaped != 0 ? 0 : 1;

				index++;
			}

			// Input that ends inside text flushes it as the last token. Input that ends inside a
			// bracket or a function reports offset plus the input length as the position.
			if (state == StateText)
			{
				System.String last = java.lang.String.instancehelper_substring(str, start);

				tokens.add(last);
			}
			else if (state == StateOpenTag || state == StateTagName || state == StateAttributeName)
			{
				throw new TSEvaluationException("\"<\" character at location " + (offset + index) + " is not closed");
			}
			else if (state == StateFunctionOpen || state == StateFunctionArguments)
			{
				throw new TSEvaluationException("Function defined at location " + (offset + index) + " is not properly parameterized");
			}

			return tokens;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void Reserved()
		{
		}
		public const char OPEN_BRACKET = '<';
		public const char CLOSED_BRACKET = '>';
		public const char FUNCTION_DELIMITER = '$';
		public const char OPEN_PARANTHESIS = '(';
		public const char CLOSED_PARANTHESIS = ')';
		private const char EscapeCharacter = '\\';
		public const char PARAMETER_SEPARATOR = ',';
		/// <summary>
		/// States of the TokenizeExpression machine: default between tokens, text, one or two open
		/// brackets seen, a first closing bracket of a double pair seen, and a function before and
		/// inside its parentheses.
		/// </summary>
		internal const int StateDefault = 0;
		internal const int StateText = 1;
		internal const int StateOpenTag = 2;
		internal const int StateTagName = 3;
		internal const int StateAttributeName = 4;
		internal const int StateFunctionOpen = 5;
		internal const int StateFunctionArguments = 6;
		public const System.String CONDITION_DELIMITER = "TS_CONDITION_";
	}
}
