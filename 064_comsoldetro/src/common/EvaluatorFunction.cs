/*
 * Represents a named function call in an evaluator expression: arguments are added in order, and
 * Evaluate looks up a TSEvaluator by the trimmed name through the context's evaluator manager,
 * builds the argument array and hands it all to that evaluator inside a TSEvaluatorData. For each
 * position the evaluator itself decides whether the argument is evaluated first or passed on as
 * the expression object. toString uses the base text when there is one, otherwise a
 * "$name(arg,arg)" form.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;

using com.soldetro.util;
using com.soldetro.util.evaluator;

namespace com.soldetro.common
{
    [SourceFile(null)]
    [Serializable]
    public class EvaluatorFunction : EvaluatorExpression
    {

      private const long SerialVersion = 8528426785031871369L;

      private global::java.util.List arguments;

      private string functionName;

      [MethodImpl(MethodImplOptions.NoInlining)]
	  [Throws(
        new string[] {"com.soldetro.util.evaluator.TSEvaluationException"})]
      protected internal virtual object[] EvaluateArguments(TSEvaluator tse, TSAttributedObject tsao, TSContext tsc)
      {
        // One slot per argument, so index i of the result matches the i-th AddArgument call.
        object[] objArray = new object[this.arguments.size()];
        int index = 0;
        while (index < objArray.Length)
        {
          IEvaluable argument = (IEvaluable) this.arguments.get(index);
          // The evaluator is asked per function name and position; when it says no, the IEvaluable
          // itself is stored, so the evaluator receives the expression and not its value.
          if (tse.evaluateArgument(this.functionName, index))
            objArray[index] = argument.Evaluate(tsao, tsc);
          else
            objArray[index] = (object) argument;
          ++index;
        }
        return objArray;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public EvaluatorFunction(TSEvaluatorManagerInterface tsemi, string str)
        : base(tsemi)
      {
        // 3 is only the starting capacity, and the list grows as arguments are added.
        this.arguments = (global::java.util.List) new TSArrayList(3);
        // The name is trimmed once here, so lookup and toString both use the trimmed form, e.g. "
        // max " becomes "max".
        this.functionName = global::java.lang.String.instancehelper_trim(str);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public virtual void AddArgument(IEvaluable argument)
      {
        this.arguments.add((object) argument);
      }

      public virtual global::java.util.List GetArguments()
      {
        return this.arguments;
      }

      public virtual string GetFunctionName()
      {
        return this.functionName;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  [Throws(
        new string[] {"com.soldetro.util.evaluator.TSEvaluationException"})]
      public override object Evaluate(TSAttributedObject tsao, TSContext tsc)
      {
        // The evaluator is resolved through the context on every evaluation and not cached, so the
        // same expression can bind to different evaluators in different contexts.
        TSEvaluator evaluator = this.ResolveEvaluatorManager(tsc).getEvaluator(this.functionName);
        // An unknown function name fails only at evaluation time, not when the expression is
        // built.
        if (evaluator == null)
        {
          string str = new global::java.lang.StringBuilder().append("Unknown function ").append(this.functionName).toString();
          throw new TSEvaluationException(str);
        }
        return evaluator.evaluate(new TSEvaluatorData(this.functionName, this.EvaluateArguments(evaluator, tsao, tsc), tsao, tsc));
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public override string toString()
      {
        // A non-null base result takes priority over the generated form.
        string s = base.toString();
        if (s == null)
        {
          global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
          stringBuffer.append('$');
          stringBuffer.append(this.functionName);
          stringBuffer.append('(');
          global::java.util.Iterator iterator = this.arguments.iterator();
          bool first = true;
          while (iterator.hasNext())
          {
            if (!first)
              stringBuffer.append(',');
            // Each argument prints through its own string form, so name "max" with arguments a and
            // b gives "$max(a,b)", and no arguments give "$max()".
            stringBuffer.append(iterator.next());
            first = false;
          }
          stringBuffer.append(')');
          s = stringBuffer.toString();
        }
        return s;
      }

      [HideFromJava]
      protected EvaluatorFunction(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }
	}
}
