/*
 * An evaluator expression node that holds literal text. Evaluate ignores the object and context
 * and returns the text after TSExpressionScanner.handleSpecialCharacters has processed it, while
 * GetText2 returns the text unprocessed.
 */
namespace com.soldetro.common {
[global::System.Serializable]
public class StringLiteralExpression : global::com.soldetro.common.EvaluatorExpression {
    
    internal string Text2;

    private const long serialVersionUID = 3682414436901264416L;
    
    public StringLiteralExpression(global::com.soldetro.util.evaluator.TSEvaluatorManagerInterface tSEvaluatorManagerInterface, string str) : base(tSEvaluatorManagerInterface) {
        // The string is stored as given, including null.
        this.Text2 = str;
    }
    
    [global::IKVM.Attributes.Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
    public override object Evaluate(global::com.soldetro.util.TSAttributedObject tSAttributedObject, global::com.soldetro.util.TSContext tSContext) {
        return global::com.soldetro.util.evaluator.TSExpressionScanner.handleSpecialCharacters(this.Text2);
    }
    
    public virtual string GetText2()
    {
        return this.Text2;
    }
    
    public override string toString() {
        // Uses the base class's text and falls back to the raw literal only when the base returns
        // null.
        string text = base.toString();
        if (((object)text) == null)
        {
            text = this.Text2;
        }
        return text;
    }
    
    [global::IKVM.Attributes.HideFromJava]
    protected StringLiteralExpression(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
    }

}

}
